using Pelnerex.WebService.Dominio.ObjetosValor;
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
using Pelnerex.WebService.Dominio.Extensoes;

namespace Pelnerex.WebService.Dominio.Servicos
{
    public class ServicoSoap
    {
        public IList<string> Mensagens { get; set; }
        public string RequestEnvelope { get; protected set; }
        public string ResponseEnvelope { get; protected set; }
        public string ResponseContentBody
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResponseEnvelope)) return null;

                var xml = XElement.Parse(ResponseEnvelope);
                var body = xml.Descendants().Where(p => p.Name.LocalName == "Body").FirstOrDefault();
                return body?.Descendants().FirstOrDefault()?.ToString() ?? ResponseEnvelope;
            }
        }
        public string ResponseContent(string tag)
        {
            if (string.IsNullOrWhiteSpace(ResponseEnvelope)) return null;

            var xml = XElement.Parse(ResponseEnvelope);
            var body = xml.Descendants().Where(p => p.Name.LocalName == tag).FirstOrDefault();
            return body?.Descendants().FirstOrDefault()?.ToString() ?? ResponseEnvelope;
        }

        public X509Certificate2 Certificado { get; private set; }
        public bool ExceptionIsTimeOut { get; private set; }

        public ServicoSoap()
        {
            Mensagens = new List<string>();
            Certificado = null;
        }

        /// <summary>
        /// Efetua uma chamada SOAP via Post, funciona para serviço SOAP e também REST
        /// </summary>
        /// <param name="host">Endereço de URL que será efetuada a requisição</param>
        /// <param name="header">Cabeçalho do envelope soap</param>
        /// <param name="body">Corpo da mensagem do envelope soap</param>
        /// <param name="contentType">Não usado: o tipo de mídia segue o namespace do envelope (text/xml para SOAP 1.1, application/soap+xml para SOAP 1.2)</param>
        /// <param name="certificado">Certificado necessária para requisições que exigem autenticação</param>
        /// <param name="soapAction">Ação do SOAP que especifica a finalidade da requisição</param>
        /// <param name="xmlnSoap">Namespace do SOAP que está sendo consumido, por padrão é do SOAP 1.2</param>
        /// <param name="encoding">Encode que será usado no envelope soap, por padrão é UTF8</param>
        /// <param name="timeOut">Tempo de expiração da requisição em milissegundos (Valor default de 100000ms)</param>
        public virtual bool SoapRequest(
            string host,
            string header,
            string body,
            ContentType contentType,
            X509Certificate2 certificado = null,
            string soapAction = null,
            string xmlnSoap = "http://www.w3.org/2003/05/soap-envelope",
            Encoding encoding = null,
            int timeOut = 100000)
        {
            if (encoding == null) encoding = Encoding.UTF8;

            try
            {
                if (!string.IsNullOrWhiteSpace(header))
                    header = "<soap:Header>" + header + "</soap:Header>";

                //Geração do envelope Soap
                var xml = $"<?xml version=\"1.0\" encoding=\"{encoding.WebName.ToUpper()}\"?><soap:Envelope " +
                          "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                          "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                          "xmlns:soap=\"" + xmlnSoap + "\">" +
                           header +
                          "<soap:Body>" + body + "</soap:Body>" +
                          "</soap:Envelope>";

                var envelope = new XmlDocument();
                envelope.LoadXml(xml);
                envelope.PreserveWhitespace = false;

                // Pegando a requisição e jogando o envelope dentro da requisição
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(host);
                httpWebRequest.Method = "POST";
                // O namespace do envelope define o tipo de mídia: SOAP 1.2 vai como application/soap+xml com a ação,
                // SOAP 1.1 como text/xml com o cabeçalho SOAPAction.
                if (xmlnSoap == "http://www.w3.org/2003/05/soap-envelope")
                    httpWebRequest.ContentType = $"{ContentType.ApplicationSoapXml.Value} charset={encoding.WebName.ToUpper()}" +
                        (string.IsNullOrEmpty(soapAction) ? "" : $"; action=\"{soapAction}\"");
                else
                {
                    httpWebRequest.ContentType = $"{ContentType.TextXml.Value} charset={encoding.WebName.ToUpper()}";
                    httpWebRequest.Headers.Add("SOAPAction", soapAction);
                }
                httpWebRequest.Timeout = timeOut;

                if (certificado != null)
                    httpWebRequest.ClientCertificates.Add(certificado);

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    string envelopeString = envelope.OuterXml;
                    byte[] arrBytes = encoding.GetBytes(envelopeString);
                    stream.Write(arrBytes, 0, arrBytes.Length);
                }

                using (var webResponse = httpWebRequest.GetResponse())
                {
                    using (var sr = new StreamReader(webResponse.GetResponseStream(), encoding))
                    {
                        // Obter o conteúdo completo em uma string
                        string encodedString = sr.ReadToEnd();
                        ResponseEnvelope = DecodificaXmlEscapado(encodedString);
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                ExceptionIsTimeOut = ex.IsTimeOut();

                if (ex.Response != null)
                {
                    using (var errorResponse = ex.Response)
                    {
                        using (var errorStream = errorResponse.GetResponseStream())
                        {
                            if (errorStream != null)
                            {
                                using (var sr = new StreamReader(errorStream, encoding))
                                {
                                    var erro = sr.ReadToEnd();
                                    Mensagens.Add(erro);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Mensagens.Add(ex.Message);
                }
                return false;
            }
            catch (Exception ex)
            {
                Mensagens.Add(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Efetua uma chamada SOAP via Post, funciona para serviço SOAP e também REST
        /// </summary>
        /// <param name="host">Endereço de URL que será efetuada a requisição</param>
        /// <param name="envelope">Envelope contém a estrutura completa do soap, header e body</param>
        /// <param name="encoding">Encode que será usado no envelope soap, por padrão é UTF8</param>
        /// <param name="contentType">Especifica o tipo de dados de mídia no corpo da mensagem, as opções são text/xml ou application/soap+xml  por padrão text/xml</param>
        /// <param name="soapAction">Ação do SOAP que especifica a finalidade da requisição</param>
        /// <param name="certificado">Certificado necessária para requisições que exigem autenticação</param>
        /// <param name="timeOutSeg">Tempo de expiração da requisição em Segundos (Valor default de 100s)</param>
        public virtual bool SoapRequest(
            string host,
            XDocument envelope,
            Encoding encoding = null,
            ContentType contentType = null,
            string soapAction = null,
            X509Certificate2 certificado = null,
            int? timeOutSeg = null)
        => SoapRequest(host, envelope.ToString(SaveOptions.DisableFormatting), encoding, contentType, soapAction, certificado, timeOutSeg);

        public virtual bool SoapRequest(
            string host,
            string envelope,
            Encoding encoding = null,
            ContentType contentType = null,
            string soapAction = null,
            X509Certificate2 certificado = null,
            int? timeOutSeg = null)
        {
            if (contentType == null)
                contentType = ContentType.TextXml;

            if (encoding == null)
                encoding = Encoding.UTF8;

            var timeOut = timeOutSeg.HasValue ? timeOutSeg * 1000 : 100_000;

            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(host);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = $"{contentType.Value} charset={encoding.WebName.ToUpper()}";
                httpWebRequest.Headers.Add("SOAPAction", soapAction);
                httpWebRequest.Timeout = (int)timeOut;

                if (certificado != null)
                    httpWebRequest.ClientCertificates.Add(certificado);

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    RequestEnvelope = envelope;
                    byte[] arrBytes = encoding.GetBytes(RequestEnvelope);
                    stream.Write(arrBytes, 0, arrBytes.Length);
                }

                return GetResponse(encoding, httpWebRequest);
            }
            catch (WebException ex)
            {
                ExceptionIsTimeOut = ex.IsTimeOut();

                if (ex.Response != null)
                {
                    using (var errorResponse = ex.Response)
                    {
                        using (var errorStream = errorResponse.GetResponseStream())
                        {
                            if (errorStream != null)
                            {
                                using (var sr = new StreamReader(errorStream, encoding))
                                {
                                    var erro = sr.ReadToEnd();
                                    Mensagens.Add(string.IsNullOrWhiteSpace(erro) ? ex.Message : erro);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Mensagens.Add(ex.Message);
                }
                return false;
            }
            catch (Exception ex)
            {
                Mensagens.Add(ex.Message);
                return false;
            }
        }

        public virtual bool GetResponse(Encoding encoding, HttpWebRequest webRequest)
        {
            using (var response = webRequest.GetResponse())
            {
                using (var sr = new StreamReader(response.GetResponseStream(), encoding))
                {
                    ResponseEnvelope = DecodificaXmlEscapado(sr.ReadToEnd());
                    return true;
                }
            }
        }

        /// <summary>
        /// Turns each XML message that the response carries as escaped text (e.g. the 4rIss reply in Saida, the
        /// Siap reply in outputXML) into markup in its place, read within the namespaces of its element. Any other
        /// text keeps its escaping; a response that is not XML is only HTML-decoded.
        /// </summary>
        private static string DecodificaXmlEscapado(string resposta)
        {
            var xml = new XmlDocument { PreserveWhitespace = true };
            try
            {
                xml.LoadXml(resposta);
            }
            catch (XmlException)
            {
                return HttpUtility.HtmlDecode(resposta);
            }

            foreach (var texto in xml.SelectNodes("//text()[starts-with(normalize-space(), '<')]").OfType<XmlText>().ToList())
                texto.ParentNode.InnerXml = texto.Value;

            return xml.OuterXml;
        }

        public static string GetEnvelopeReturn(string envelope, List<string> separators = null)
        {
            try
            {
                if (separators == null)
                    separators = new List<string>() { "<return>", "</return>" };

                return envelope.Split(separators.ToArray(), StringSplitOptions.None)[1];
            }
            catch (Exception)
            {
                return envelope;
            }
        }


        #region SoapEnvelopes

        [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class SoapEnvelope<T>
        {
            public SoapEnvelope() { this.Xmlns.Add("soap", "http://schemas.xmlsoap.org/soap/envelope/"); }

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

        #endregion
    }
}
