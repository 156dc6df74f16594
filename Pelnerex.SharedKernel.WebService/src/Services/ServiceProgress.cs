using System;
using System.Linq;
using System.Text;
using Pelnerex.SharedKernel.WebService.ValueObjects;
using System.Xml.Linq;

namespace Pelnerex.SharedKernel.WebService.Services
{
	public class ServiceProgress
	{
		/// <summary>
		/// Wraps the payload in the TISS envelope, posts it, and returns the first child node of
		/// pXmlSaida, or null if absent. A failed request throws with the messages of the SOAP client.
		/// </summary>
		public static string SoapRequest(string url, string tipo, string xml)
		{
			var xDocument = GetEnvelope(tipo, xml);

			var serviceSoap = new ServiceSoap();
			if (!serviceSoap.SoapRequest(url, xDocument, Encoding.UTF8, ContentType.TextXml, "urn:webServiceTiss/webServiceTissObj/webServiceTissRequest"))
				throw new Exception(string.Join(Environment.NewLine, serviceSoap.Messages.Select(m => m.Message)));

			// The XML declaration is stripped before parsing the response envelope.
			string envelope = XElement.Parse(serviceSoap.ResponseEnvelope.Replace("<?xml version=\"1.0\"?>", string.Empty))
			.Descendants()
			.Where(p => p.Name.LocalName == "pXmlSaida")
			.FirstOrDefault()?.FirstNode?.ToString();

			if (envelope == null)
				return null;

			// Rewrites the service namespace into xsi/xsd declarations and lowercases TRUE/FALSE
			// so the result uses XML Schema boolean literals.
			envelope = envelope
				.Replace("xmlns=\"urn:webServiceTiss:webServiceTiss\"",
				"xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"")
				.Replace(">TRUE<", ">true<")
				.Replace(">FALSE<", ">false<");

			return envelope;
		}

		private static XDocument GetEnvelope(string tipo, string xml)
		{
			XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
			XNamespace urn = "urn:webServiceTiss:webServiceTiss";

			return new XDocument(
				new XElement(soapenv + "Envelope",
					new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
					new XAttribute(XNamespace.Xmlns + "urn", urn),
					new XElement(soapenv + "Header"),
					new XElement(soapenv + "Body",
						new XElement(urn + "webServiceTiss",
							new XElement(urn + "pXmlEntrada", xml),
							new XElement(urn + "pTipoXmlEntrada", tipo)
						)
					)
				)
			);
		}
	}
}
