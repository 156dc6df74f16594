/*
 * Wraps an input XML string in a SOAP envelope, posts it to the configured endpoint and rewrites
 * the returned payload. WebService builds the envelope through GetEnvelope, which reads Tipo from
 * the shared settings, then sends it to Url. A failed request becomes an exception whose text is
 * every client message, one per line. On success, the first node inside pXmlSaida is returned as
 * text after namespace and boolean rewrites.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Pelnerex.WebService.Domain.ValueObjects;
using ServiceSoap = Pelnerex.WebService.Domain.Services.ServiceSoap;

namespace Dratarel.Domain.Services
{
    /// <summary>
    /// Sends an exchange XML document to the configured SOAP endpoint and returns the output
    /// document adjusted for further reading; a failed request throws with the SOAP client's messages.
    /// </summary>
    public class ProgressService
    {
        private readonly Dtos.ProgressSettings _progressSettings;

        public ProgressService(Dtos.ProgressSettings progressSettings)
        {
            _progressSettings = progressSettings;
        }

        protected string WebService(string xml)
        {
            var service = new ServiceSoap();
            var envelope = GetEnvelope(xml);

            // The request goes out as UTF-8 text/xml with a fixed SOAP action and no client
            // certificate.
            if (!service.SoapRequest(
                _progressSettings.Url,
                envelope,
                Encoding.UTF8,
                ContentType.TextXml,
                "urn:webServiceTiss/webServiceTissObj/webServiceTissRequest",
                (X509Certificate2)null,
                null
            ))
                throw new Exception(string.Join(Environment.NewLine, service.Messages.Select(m => m.Message)));

            var response = service.ResponseEnvelope;

            // The XML declaration is removed before parsing. The first pXmlSaida element is
            // matched by local name in any namespace, and only its first child node is kept.
            var xmlResponse = XElement
                .Parse(response.Replace("<?xml version=\"1.0\"?>", string.Empty))
                .Descendants()
                .Where(p => p.Name.LocalName == "pXmlSaida")
                .FirstOrDefault()?
                .FirstNode?
                .ToString();

            // Null when pXmlSaida is absent or has no child node.
            if (xmlResponse == null)
                return null;

            // Lowercasing element text TRUE and FALSE gives the lexical forms xsd:boolean accepts.
            return xmlResponse
                .Replace(
                    "xmlns=\"urn:webServiceTiss:webServiceTiss\"",
                    "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\""
                )
                .Replace(">TRUE<", ">true<")
                .Replace(">FALSE<", ">false<");
        }

        private XDocument GetEnvelope(string xml)
        {
            var soapEnv = (XNamespace)"http://schemas.xmlsoap.org/soap/envelope/";
            var urn = (XNamespace)"urn:webServiceTiss:webServiceTiss";

            // The input XML is added as string content, so it is escaped as text inside
            // pXmlEntrada rather than nested as elements.
            return new XDocument(
                new XElement(
                    soapEnv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapEnv),
                    new XAttribute(XNamespace.Xmlns + "urn", urn),
                    new XElement(soapEnv + "Header"),
                    new XElement(
                        soapEnv + "Body",
                        new XElement(
                            urn + "webServiceTiss",
                            new XElement(urn + "pXmlEntrada", xml),
                            new XElement(urn + "pTipoXmlEntrada", _progressSettings.Tipo)
                        )
                    )
                )
            );
        }
    }
}
