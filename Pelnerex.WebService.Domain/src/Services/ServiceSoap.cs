/*
 * Sends SOAP requests over HTTP POST and keeps the server's reply for later reading. Either
 * SoapRequest overload builds an HttpWebRequest and writes the envelope. On success it stores the
 * decoded reply in ResponseEnvelope, which ResponseContentBody and ResponseContent then parse, so
 * they are read only after a successful call. Failures never throw out of SoapRequest: it returns
 * false and appends the server's error body or the exception message to Messages, and a timeout is
 * flagged in ExceptionIsTimeOut. Escaped XML inside the reply is turned into markup by
 * DecodeEscapedXml before it is stored.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.WebService.Domain.Extensions;
using Pelnerex.WebService.Domain.ValueObjects;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Pelnerex.WebService.Domain.Services
{
    public class ServiceSoap
    {
        /// <summary>
        /// Errors are appended on each failure and nothing here clears the list, so it collects
        /// messages across calls on the same instance.
        /// </summary>
        public List<MessageService> Messages { get; set; }

        /// <summary>
        /// Assigned only by the XDocument overload, just before the bytes are written.
        /// </summary>
        public string RequestEnvelope { get; protected set; }

        /// <summary>
        /// Holds the decoded reply of the last successful request; a failed request leaves the
        /// earlier value in place.
        /// </summary>
        public string ResponseEnvelope { get; protected set; }
        
        /// <summary>
        /// Retorna apenas o Body da resposta do servidor.
        /// </summary>
        public string ResponseContentBody
        {
            get
            {
                // Yields null when no reply is stored. The lookup matches on local name, so Body
                // is found under any prefix or SOAP namespace. XElement.Parse throws if the stored
                // text is not well-formed, as when DecodeEscapedXml fell back to HTML decoding.
                string response = null;
                if (!string.IsNullOrWhiteSpace(ResponseEnvelope)) // Validando se veio alguma mensagem do servidor.
                {
                    var doc = XElement.Parse(ResponseEnvelope); // Transformar a mensagem recebida do servidor em XElement.
                    var body = doc.Descendants().Where(p => p.Name.LocalName == "Body").FirstOrDefault(); // Buscando o node Body.
                    // The first descendant in document order is Body's first child element, so for
                    // <Envelope><Body><Resp><x>1</x></Resp></Body></Envelope> the result is
                    // <Resp><x>1</x></Resp>; later siblings of Resp are not returned.
                    var content = body?.Descendants().FirstOrDefault(); // Buscando o node Content.
                    response = content?.ToString(); // Tranformando o XElement em String.
                    if (response == null)// Se o node Body estiver null é porque a mensage pode estar fora do padrão soap
                        response = ResponseEnvelope; // Armazena a mensagem compleeta do webservice.
                }

                return response; // Retorna o XML
            }
        }
        /// <summary>
        /// Metodo para retornar o content da propriedade ResponseEnvelope
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public string ResponseContent(string tag)
        {
            // Same lookup as ResponseContentBody but on any local name: with tag "Resp" and the
            // envelope from that example the result is <x>1</x>. Descendants excludes the root, so
            // naming the root element finds nothing and the whole envelope comes back.
            string response = null;
            if (!string.IsNullOrWhiteSpace(ResponseEnvelope)) // Validando se veio alguma mensagem do servidor.
            {
                var doc = XElement.Parse(ResponseEnvelope); // Transformar a mensagem recebida do servidor em XElement.
                var body = doc.Descendants().Where(p => p.Name.LocalName == tag).FirstOrDefault(); // Buscando o node responseTag.
                var content = body?.Descendants().FirstOrDefault(); // Buscando o node Content.
                response = content?.ToString(); // Tranformando o XElement em String.

                if (response == null)// Se o node do tag estiver null é porque a mensage pode estar fora do padrão soap
                    response = ResponseEnvelope; // Retorna a mensagem recebida pelo webservice.
            }

            return response; // Retorna o XML
        }

        public X509Certificate2 Certificado { get; private set; }

        /// <summary>
        /// Assigned only in the WebException handlers, true when the failure status was Timeout.
        /// </summary>
        public bool ExceptionIsTimeOut { get; private set; }
        public ServiceSoap()
        {
            Messages = new List<MessageService>();
            Certificado = null;
        }
        /// <summary>
        /// Wraps the caller's header and body strings in a soap-prefixed envelope; both must be
        /// well-formed fragments or LoadXml throws and the call returns false before any connection
        /// is made. timeOut is in milliseconds, 100000 by default.
        /// </summary>
        public virtual bool SoapRequest(string host, string header, string body, ContentType contentType, X509Certificate2 certificado = null, string soapAction = null, string xmlnSoap = "http://www.w3.org/2003/05/soap-envelope", Encoding encoding = null, int timeOut = 100000)
        {
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(header))
                {
                    // A null or blank header adds nothing, since concatenating null in C# yields
                    // an empty string.
                    header = "<soap:Header>" + header + "</soap:Header>";
                }

                // The declaration names the encoding in upper case, e.g. utf-8 becomes UTF-8,
                // matching the bytes written below.
                string enveloper = "<?xml version=\"1.0\" encoding=\"" + encoding.WebName.ToUpper() + "\"?>" +
                                    "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"" + xmlnSoap + "\">" +
                                    header +
                                    "<soap:Body>" +
                                    body +
                                    "</soap:Body></soap:Envelope>";

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(enveloper);

                xml.PreserveWhitespace = false;

                var httpRequest = (HttpWebRequest)WebRequest.Create(host);
                httpRequest.Method = "POST";
                // ContentType values end with a semicolon, so TextXml with UTF-8 gives text/xml;
                // charset=UTF-8.
                httpRequest.ContentType = contentType.Value + " charset=" + encoding.WebName.ToUpper();

                httpRequest.Headers.Add("SOAPAction", soapAction);
                httpRequest.Timeout = timeOut;

                if (certificado != null)
                {
                    // Presented as a TLS client certificate when the server asks for one.
                    httpRequest.ClientCertificates.Add(certificado);
                }

                // GetRequestStream opens the connection; failures here surface as WebException and
                // reach the handler below.
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    string soapEnvelopeXml = xml.OuterXml;
                    byte[] data = encoding.GetBytes(soapEnvelopeXml);
                    stream.Write(data, 0, data.Length);
                }

                // HttpWebRequest throws WebException for error status codes, so a SOAP fault
                // returned with HTTP 500 is read in the catch block rather than here.
                using (WebResponse webResponse = httpRequest.GetResponse())
                {
                    // The reply is read with the request's encoding, not the charset the server
                    // declares.
                    using (var rd = new StreamReader(webResponse.GetResponseStream(), encoding))
                    {
                        var soapResult = rd.ReadToEnd();

                        // Entity-escaped XML messages in the response turn into markup before
                        // ResponseContentBody parses it.
                        ResponseEnvelope = DecodeEscapedXml(soapResult);

                        return true;
                    }
                }                
            }
            catch (WebException ex)
            {
                // The timeout is recorded before any body is read, so callers can tell it apart
                // from a server fault.
                ExceptionIsTimeOut = ex.IsTimeOut();

                // When the server answered, its body becomes the error text; otherwise the
                // exception message is used.
                if (ex.Response != null)
                {
                    using (WebResponse response = ex.Response)
                    {
                        using (Stream data = response.GetResponseStream())
                        {
                            if (data != null)
                            {
                                using (var reader = new StreamReader(data, encoding))
                                {
                                    string text = reader.ReadToEnd();

                                    // Added even when empty; the XDocument overload falls back to
                                    // ex.Message in that case.
                                    Messages.AddError(text);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Messages.AddError(ex.Message);
                }

                return false;
            }
            catch (Exception ex)
            {
                // Catches the rest, such as XmlException from malformed fragments or
                // UriFormatException from WebRequest.Create.
                Messages.AddError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Sends a caller-built envelope as it is; defaults are text/xml and UTF-8, and the timeout
        /// is given in seconds.
        /// </summary>
        public virtual bool SoapRequest(string host, XDocument envelope, Encoding encoding = null, ContentType contentType = null, string soapAction = null, X509Certificate2 certificado = null, int? timeOutSeg = null)
        {
            if (contentType == null) contentType = ContentType.TextXml;
            if (encoding == null) encoding = Encoding.UTF8;
            // Seconds become milliseconds: 30 gives 30000; when omitted the default is 100000 ms,
            // the same as the string overload.
            var timeOut = (timeOutSeg == null ? 100000 : timeOutSeg * 1000)!.Value;
            try
            {                
                var httpRequest = (HttpWebRequest)WebRequest.Create(host);
                httpRequest.Method = "POST";
                httpRequest.ContentType = contentType.Value + " charset=" + encoding.WebName.ToUpper();
                httpRequest.Headers.Add("SOAPAction", soapAction);
                httpRequest.Timeout = timeOut;

                if (certificado != null)
                {
                    httpRequest.ClientCertificates.Add(certificado);
                }

                using (Stream stream = httpRequest.GetRequestStream())
                {
                    // Recorded without indentation; XDocument.ToString leaves out any XML
                    // declaration, so the charset in Content-Type is the only statement of
                    // encoding.
                    RequestEnvelope = envelope.ToString(SaveOptions.DisableFormatting);

                    byte[] data = encoding.GetBytes(RequestEnvelope);

                    stream.Write(data, 0, data.Length);
                }

                // GetResponse has no catch of its own, so its exceptions land in the handlers
                // below.
                return GetResponse(encoding, httpRequest);
            }
            catch (WebException ex)
            {
                ExceptionIsTimeOut = ex.IsTimeOut();

                if (ex.Response != null)
                {
                    using (WebResponse response = ex.Response)
                    {
                        using (Stream data = response.GetResponseStream())
                        {
                            if (data != null)
                            {
                                using (var reader = new StreamReader(data, encoding))
                                {
                                    var text = reader.ReadToEnd();

                                    // A blank body falls back to the exception message so the
                                    // error entry is not left empty.
                                    Messages.AddError(string.IsNullOrWhiteSpace(text) ? ex.Message : text);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Messages.AddError(ex.Message);
                }

                return false;
            }
            catch (Exception ex)
            {
                Messages.AddError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Reads the whole reply with the given encoding and stores it decoded in ResponseEnvelope.
        /// Any WebException, including one for an error status code, goes to the caller.
        /// </summary>
        public virtual bool GetResponse(Encoding encoding, HttpWebRequest webRequest)
        {
            using (WebResponse webResponse = webRequest.GetResponse())
            {
                using (var rd = new StreamReader(webResponse.GetResponseStream(), encoding))
                {
                    var soapResult = rd.ReadToEnd();

                    ResponseEnvelope = DecodeEscapedXml(soapResult);

                    return true;
                }
            }
        }

        /// <summary>
        /// Turns each XML message that the response carries as escaped text into markup in its place, read within
        /// the namespaces of its element. Any other text keeps its escaping; a response that is not XML is only
        /// HTML-decoded.
        /// </summary>
        private static string DecodeEscapedXml(string response)
        {
            // Whitespace is preserved so OuterXml keeps the reply's layout apart from the decoded
            // parts.
            var xml = new XmlDocument { PreserveWhitespace = true };
            try
            {
                xml.LoadXml(response);
            }
            catch (XmlException)
            {
                // A reply that is not XML has every entity decoded, e.g. &lt;a&gt; becomes <a>.
                return System.Web.HttpUtility.HtmlDecode(response);
            }

            // Matches text nodes whose trimmed value starts with '<': for
            // <ret>&lt;a&gt;1&lt;/a&gt;</ret> the text is <a>1</a>, and assigning it as InnerXml,
            // which replaces all children of the parent, gives <ret><a>1</a></ret>. The list is
            // copied first because each assignment changes the tree being searched. A fragment
            // that is not well-formed makes the setter throw XmlException, which the SoapRequest
            // callers turn into false.
            foreach (var text in xml.SelectNodes("//text()[starts-with(normalize-space(), '<')]").OfType<XmlText>().ToList())
                text.ParentNode.InnerXml = text.Value;

            return xml.OuterXml;
        }
        /// <summary>
        /// Returns the text between the first opening and the next closing separator:
        /// "a&lt;return&gt;42&lt;/return&gt;b" splits into a, 42, b and yields 42. With no
        /// separator found the split has one item, the index fails, and the envelope comes back
        /// unchanged; a null envelope comes back as null.
        /// </summary>
        public static string GetEnvelopeReturn(string envelope, List<string> separators = null)
        {
            try
            {
                if (separators == null)
                {
                    separators = new List<string>
                    {
                        "<return>","</return>"
                    };
                }

                var splitArray = envelope.Split(separators.ToArray(), StringSplitOptions.None);

                return splitArray[1];
            }
            catch (Exception)
            {
                return envelope;

            }
        }        

        /// <summary>
        /// XmlSerializer model of a SOAP 1.1 envelope, serialising a T as the soap:Body element.
        /// </summary>
        [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class SoapEnvelope<T>
        {
            public SoapEnvelope()
            {
                // Declaring the soap prefix makes the serializer write soap:Envelope and soap:Body
                // instead of a generated prefix.
                Xmlns.Add("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            }

            /// <summary>
            /// These string attributes are written only when set, since XmlSerializer omits null
            /// attributes.
            /// </summary>
            [XmlAttribute(AttributeName = "soap", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
            public string Soap { get; set; }

            [XmlAttribute(AttributeName = "xsd", Namespace = "http://www.w3.org/2001/XMLSchema")]
            public string Xsd { get; set; }

            [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
            public string Xsi { get; set; }

            [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
            public T Body { get; set; }

            [XmlNamespaceDeclarations]
            public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();
        }
    }
}
