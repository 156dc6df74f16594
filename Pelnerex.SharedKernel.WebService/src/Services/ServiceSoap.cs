/*
 * Posts SOAP envelopes over HTTP and keeps the request and response text. Both SoapRequest
 * overloads return false instead of throwing: they append the error text to Messages and set
 * ExceptionIsTimeOut from any WebException. A successful response passes through DecodeEscapedXml
 * and is stored in ResponseEnvelope, which ResponseContentBody and ResponseContent then parse.
 */
using Pelnerex.SharedKernel.WebService.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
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
using Pelnerex.SharedKernel.WebService.Extensions;

namespace Pelnerex.SharedKernel.WebService.Services
{
	public class ServiceSoap
	{
		/// <summary>
		/// XmlSerializer mapping for a SOAP 1.1 envelope whose Body can be any serializable type.
		/// The Xmlns declaration added in the constructor makes the serializer write the soap
		/// prefix.
		/// </summary>
		[XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
		[XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
		public class SoapEnvelope<T>
		{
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

			public SoapEnvelope()
			{
				Xmlns.Add("soap", "http://schemas.xmlsoap.org/soap/envelope/");
			}
		}

		public List<MessageService> Messages { get; set; }

		public string RequestEnvelope { get; protected set; }
		public string ResponseEnvelope { get; protected set; }
		/// <summary>
		/// Returns the first element inside the first Body element. If there is no Body, or the
		/// Body holds no element, it returns the whole envelope string. Parsing throws if
		/// ResponseEnvelope is not well-formed XML.
		/// </summary>
		public string ResponseContentBody
		{
			get
			{
				if (string.IsNullOrWhiteSpace(ResponseEnvelope))
					return null;

				var xElement = XElement.Parse(ResponseEnvelope)
					.Descendants()
					.Where(p => p.Name.LocalName == "Body")?.FirstOrDefault()
					?.Descendants()
					?.FirstOrDefault();

				return xElement?.ToString() ?? ResponseEnvelope;
			}
		}


		/// <summary>
		/// Same lookup by local name, with namespaces ignored. For tag "Result" it returns the
		/// first element nested in the first Result. It returns the full envelope when no such
		/// element exists.
		/// </summary>
		public string ResponseContent(string tag)
		{
			if (string.IsNullOrWhiteSpace(ResponseEnvelope))
				return null;

			var xElement = XElement.Parse(ResponseEnvelope)
				.Descendants()
				.Where(p => p.Name.LocalName == tag)?.FirstOrDefault()
				?.Descendants()
				?.FirstOrDefault();

			return xElement?.ToString() ?? ResponseEnvelope;
		}

		public X509Certificate2 Certificado { get; private set; }
		public bool ExceptionIsTimeOut { get; private set; }


		public ServiceSoap()
		{
			Messages = new List<MessageService>();
			Certificado = null;
		}

		/// <summary>
		/// Builds the envelope from header and body fragments. xmlnSoap defaults to the SOAP 1.2
		/// namespace, and timeOut is in milliseconds.
		/// </summary>
		public virtual bool SoapRequest(string host, string header, string body, ContentType contentType, X509Certificate2 certificado = null, string soapAction = null,
			string xmlnSoap = "http://www.w3.org/2003/05/soap-envelope", Encoding encoding = null, int timeOut = 100000)
		{
			if (encoding == null)
				encoding = Encoding.UTF8;

			try
			{
				if (!string.IsNullOrWhiteSpace(header))
					header = $"<soap:Header>{header}</soap:Header>";

				var envelope = $"<?xml version=\"1.0\" encoding=\"{encoding.WebName.ToUpper()}\"?>" +
							   $"<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"{xmlnSoap}\">" +
							   $"{header}" +
							   $"<soap:Body>{body}</soap:Body></soap:Envelope>";

				// Loading the composed text checks that the fragments form well-formed XML. A
				// malformed header or body fails here, through the general catch, before any
				// connection is opened.
				var xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(envelope);
				xmlDoc.PreserveWhitespace = false;

				var webRequest = (HttpWebRequest)WebRequest.Create(host);
				webRequest.Method = "POST";
				// With ContentType.TextXml and UTF-8 this yields "text/xml; charset=UTF-8".
				webRequest.ContentType = contentType.Value +
										 " charset=" + encoding.WebName.ToUpper();
				webRequest.Headers.Add("SOAPAction", soapAction);
				webRequest.Timeout = timeOut;

				if (certificado != null)
					webRequest.ClientCertificates.Add(certificado);

				using (var stream = webRequest.GetRequestStream())
				{
					var xmlStr = xmlDoc.OuterXml;
					var data = encoding.GetBytes(xmlStr);
					stream.Write(data, 0, data.Length);
				}

				using var response = webRequest.GetResponse();
				using var rd = new StreamReader(response.GetResponseStream(), encoding);

				// Entity-escaped XML messages inside the response turn into markup.
				ResponseEnvelope = DecodeEscapedXml(rd.ReadToEnd());

				return true;
			}
			catch (WebException ex)
			{
				ExceptionIsTimeOut = ex.IsTimeOut();

				// No response means no HTTP answer arrived, as on a timeout or a name resolution
				// failure, so only the exception text is recorded.
				if (ex.Response == null)
				{
					Messages.AddError(ex.Message);
					return false;
				}

				// An error status such as a SOAP fault still carries a body, and that body becomes
				// the error message. With no stream, false is returned and no message is added.
				using (var response = ex.Response)
				{
					using (var stream = response.GetResponseStream())
					{
						if (stream != null)
						{
							using var rd = new StreamReader(stream, encoding);
							var result = rd.ReadToEnd();
							Messages.AddError(result);
						}
					}
				}

				return false;
			}
			catch (Exception ex)
			{
				Messages.AddError(ex.Message);
				return false;
			}
		}

		public virtual bool SoapRequest(string host, XDocument envelope, Encoding encoding = null, ContentType contentType = null, string soapAction = null, X509Certificate2 certificado = null, int? timeOutSeg = null)
		{
			if (contentType == null)
				contentType = ContentType.TextXml;

			if (encoding == null)
				encoding = Encoding.UTF8;

			// timeOutSeg is in seconds, so 30 becomes 30000 ms. Null falls back to 100000 ms.
			var timeOut = !timeOutSeg.HasValue ? 100000 : (timeOutSeg * 1000).Value;

			try
			{
				var webRequest = (HttpWebRequest)WebRequest.Create(host);
				webRequest.Method = "POST";
				webRequest.ContentType = contentType.Value +
										 " charset=" + encoding.WebName.ToUpper();
				webRequest.Headers.Add("SOAPAction", soapAction);
				webRequest.Timeout = timeOut;

				if (certificado != null)
					webRequest.ClientCertificates.Add(certificado);

				using (var stream = webRequest.GetRequestStream())
				{
					// XDocument.ToString leaves out the XML declaration, so the bytes sent begin
					// at the root element. The same text is kept in RequestEnvelope.
					RequestEnvelope = envelope.ToString(SaveOptions.DisableFormatting);
					var data = encoding.GetBytes(RequestEnvelope);
					stream.Write(data, 0, data.Length);
				}

				return GetResponse(encoding, webRequest);
			}
			catch (WebException ex)
			{
				ExceptionIsTimeOut = ex.IsTimeOut();

				if (ex.Response == null)
				{
					Messages.AddError(ex.Message);
					return false;
				}

				using (var response = ex.Response)
				using (var stream = response.GetResponseStream())
				{
					if (stream != null)
					{
						using var rd = new StreamReader(stream, encoding);
						var result = rd.ReadToEnd();
						// Unlike the other overload, a blank error body falls back to the
						// exception text.
						Messages.AddError(string.IsNullOrWhiteSpace(result) ? ex.Message : result);
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				Messages.AddError(ex.Message);
				return false;
			}
		}

		public virtual bool GetResponse(Encoding encoding, HttpWebRequest webRequest)
		{
			using var response = webRequest.GetResponse();
			using var rd = new StreamReader(response.GetResponseStream(), encoding);

			ResponseEnvelope = DecodeEscapedXml(rd.ReadToEnd());
			return true;
		}

		/// <summary>
		/// Turns each XML message that the response carries as escaped text into markup in its place, read within
		/// the namespaces of its element. Any other text keeps its escaping; a response that is not XML is only
		/// HTML-decoded.
		/// </summary>
		internal static string DecodeEscapedXml(string response)
		{
			var xml = new XmlDocument { PreserveWhitespace = true };
			try
			{
				xml.LoadXml(response);
			}
			catch (XmlException)
			{
				return HttpUtility.HtmlDecode(response);
			}

			// Only text nodes whose trimmed value starts with '<' are rewritten. Assigning
			// InnerXml parses the text with the parent's namespaces in scope and replaces all of
			// that parent's children. The list is taken first because the document changes during
			// the loop. Text that starts with '<' but does not parse throws here, and the
			// SoapRequest overloads record this as a failure.
			foreach (var text in xml.SelectNodes("//text()[starts-with(normalize-space(), '<')]").OfType<XmlText>().ToList())
				text.ParentNode.InnerXml = text.Value;

			return xml.OuterXml;
		}

		public static string GetEnvelopeReturn(string envelope, List<string> separators = null)
		{
			try
			{
				if (separators == null)
					separators = new List<string>()
					{
						"<return>", "</return>"
					};

				// Splitting "a<return>x</return>b" gives ["a","x","b"], so parts[1] is "x". With
				// no separator only one part exists, the index throws, and the envelope is
				// returned unchanged. A null envelope returns null.
				var parts = envelope.Split(separators.ToArray(), StringSplitOptions.None);
				return parts[1];
			}
			catch (Exception)
			{
				return envelope;
			}
		}
	}
}
