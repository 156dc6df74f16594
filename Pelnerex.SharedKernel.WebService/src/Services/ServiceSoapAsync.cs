/*
 * Builds a SOAP envelope from caller-supplied header and body fragments, posts it over HTTP and
 * records the outcome on the instance. On success RequestEnvelope and ResponseEnvelope are filled
 * and true is returned; on failure Error is set and false is returned. ResponseContentBody is read
 * after a call to pull the payload out of ResponseEnvelope. Error is not cleared by a later
 * success, so read it only after a false return.
 */
using Pelnerex.SharedKernel.WebService.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Pelnerex.SharedKernel.WebService.Extensions;

namespace Pelnerex.SharedKernel.WebService.Services
{
	/// <summary>
	/// Async counterpart of ServiceSoap that keeps a single error instead of a list.
	/// </summary>
	public class ServiceSoapAsync
	{
		public string RequestEnvelope { get; private set; }
		public string ResponseEnvelope { get; private set; }

		public string ResponseContentBody
		{
			get
			{
				if (string.IsNullOrWhiteSpace(ResponseEnvelope))
					return null;

				// Takes the first element named Body in any namespace, then its first descendant
				// element, which is the payload; XElement.Parse throws if the stored text is not
				// well-formed.
				var xElement = XElement.Parse(ResponseEnvelope)
					.Descendants()
					.Where(p => p.Name.LocalName == "Body")?.FirstOrDefault()
					?.Descendants()?.FirstOrDefault();

				// With no Body element the whole envelope is returned unchanged.
				return xElement?.ToString() ?? ResponseEnvelope;
			}
		}

		public ValidatorError Error { get; private set; }
		public bool ErrorIsTimeOut { get; private set; }

		public virtual async Task<bool> SoapRequest(string host, string header, string body, ContentType contentType, X509Certificate2 certificado = null, string soapAction = null,
			string xmlnSoap = "http://www.w3.org/2003/05/soap-envelope", Encoding encoding = null, int timeOut = 100000)
		{
			if (encoding == null)
				encoding = Encoding.UTF8;

			try
			{
				// An empty or whitespace header is inserted as-is, so the envelope then has no
				// Header element.
				if (!string.IsNullOrWhiteSpace(header))
					header = $"<soap:Header>{header}</soap:Header>";

				// WebName "utf-8" becomes "UTF-8" in the declaration and in the charset below.
				var envelope = $"<?xml version=\"1.0\" encoding=\"{encoding.WebName.ToUpper()}\"?>" +
							   $"<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"{xmlnSoap}\">" +
							   $"{header}" +
							   $"<soap:Body>{body}</soap:Body></soap:Envelope>";

				// Loading the envelope makes a malformed body throw XmlException before anything
				// is sent; the general catch turns it into a false return.
				var xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(envelope);
				xmlDoc.PreserveWhitespace = false;

				var webRequest = (HttpWebRequest)WebRequest.Create(host);
				webRequest.Method = "POST";
				webRequest.ContentType = contentType.Value +
										 " charset=" + encoding.WebName.ToUpper();
				webRequest.Headers.Add("SOAPAction", soapAction);
				webRequest.Timeout = timeOut;

				if (certificado != null)
					webRequest.ClientCertificates.Add(certificado);

				// Opening the request stream and getting the response are synchronous calls; only
				// the write and read are awaited.
				var stream = webRequest.GetRequestStream();
				using (stream)
				{
					// Set before the write, so it keeps the sent text even when the request later
					// fails.
					RequestEnvelope = xmlDoc.OuterXml;
					var data = encoding.GetBytes(RequestEnvelope);
					await stream.WriteAsync(data, 0, data.Length);
				}

				var response = webRequest.GetResponse();
				using (response)
				{
					using var rd = new StreamReader(response.GetResponseStream(), encoding);
					ResponseEnvelope = ServiceSoap.DecodeEscapedXml(await rd.ReadToEndAsync());

					return true;
				}
			}
			catch (WebException ex)
			{
				// Set only in this branch, so it is not reset by a later successful call.
				ErrorIsTimeOut = ex.IsTimeOut();

				if (ex.Response == null)
				{
					// With no server reply, only the exception message is available.
					Error = new ValidatorError(ex.Message);
					return false;
				}

				var response = ex.Response;
				using (response)
				{
					var stream = response.GetResponseStream();
					// GetResponseStream may be null; the reader below is built from it unchecked.
					using (stream)
					{
						using var rd = new StreamReader(stream, encoding);
						var result = await rd.ReadToEndAsync();
						// The server's raw error body, such as a SOAP fault document, becomes the
						// error message.
						Error = new ValidatorError(result);
					}
				}

				return false;
			}
			catch (Exception ex)
			{
				Error = new ValidatorError(ex.Message);
				return false;
			}
		}
	}
}
