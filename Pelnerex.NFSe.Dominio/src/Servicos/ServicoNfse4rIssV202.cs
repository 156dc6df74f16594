/*
 * Sends ABRASF-format messages to the 4rIss provider over SOAP. Each operation first deserializes
 * the input into its typed message class and writes it back out. Batch sending and cancellation
 * then look up a certificate and sign named elements. Every operation wraps the resulting XML as
 * escaped text inside an abr:Entrada envelope and posts it with its matching action. A failure at
 * any step returns false before anything is sent, with Mensagens describing the error.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Pelnerex.NFSe.Dominio.Entidades._4rIss.NFSe4rIssV2;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.NFSe.Dominio.Servicos
{
    /// <summary>
    /// Client for the 4rIss provider. Each call round-trips the input through its typed message
    /// class and wraps the result in a SOAP envelope.
    /// </summary>
    public class ServicoNFSe4rIssV202 : ServicoSoap
    {
        private static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// One instance is shared by all calls; ValidaCertificado must succeed before
        /// GetCertificado is called, as each operation does.
        /// </summary>
        private readonly ServicoCertificado _servicoCertificado;
        /// <summary>
        /// Shared across calls: XmlStringAssinado holds only the latest Assinar result, so each
        /// pass reads it before the next Assinar call overwrites it.
        /// </summary>
        private readonly ServicoAssinaturaDigital _servicoAssinaturaDigital;

        public ServicoNFSe4rIssV202()
        {
            _servicoCertificado = new ServicoCertificado();
            _servicoAssinaturaDigital = new ServicoAssinaturaDigital();
        }

        public bool RecepcionarLoteRpsSincrono(string uri, string xmlDados, string identificadorCertificado)
        {
            // The input is put in the ABRASF nfse namespace before deserializing. If the input
            // does not deserialize, the call returns false with the serializer's message and
            // nothing is sent.
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
            EnviarLoteRpsSincronoEnvio envio;
            try
            {
                envio = xmlDados.XmlToObject<EnviarLoteRpsSincronoEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            // Serialized with the extension's default options; whatever this produces, declaration
            // included, ends up as escaped text inside Entrada.
            var xmlEnvio = envio.ToXmlString();

            if (!_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
            {
                // Mensagens is reassigned to the certificate service's own list, not merged, so
                // the caller sees only that service's messages.
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }
            // The same certificate object is used for both signing passes.
            var certificado = _servicoCertificado.GetCertificado();

            // The declaration is signed before the lot, so the LoteRps signature covers the inner one.
            if (!_servicoAssinaturaDigital.Assinar(xmlEnvio, "InfDeclaracaoPrestacaoServico", certificado, false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }
            xmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;

            // The input here is the output of the first pass, so the InfDeclaracaoPrestacaoServico
            // signature is already in the document being signed.
            if (!_servicoAssinaturaDigital.Assinar(xmlEnvio, "LoteRps", certificado, false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }
            xmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;

            var xml = GerarEnvelope("RecepcionarLoteRpsSincrono.Execute", xmlEnvio);

            // Each operation pairs a body element with a matching action, e.g.
            // RecepcionarLoteRpsSincrono.Execute with
            // Abrasf2action/ARECEPCIONARLOTERPSSINCRONO.Execute.
            return SoapRequest(uri, xml, soapAction: "Abrasf2action/ARECEPCIONARLOTERPSSINCRONO.Execute");
        }

        /// <summary>
        /// Cancellation follows the same steps as batch sending, but with one signing pass over
        /// InfPedidoCancelamento only.
        /// </summary>
        public bool CancelarNFSe(string uri, string xmlDados, string identificadorCertificado)
        {
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
            CancelarNfseEnvio envio;
            try
            {
                envio = xmlDados.XmlToObject<CancelarNfseEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            var xmlEnvio = envio.ToXmlString();

            if (!_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }
            var certificado = _servicoCertificado.GetCertificado();

            if (!_servicoAssinaturaDigital.Assinar(xmlEnvio, "InfPedidoCancelamento", certificado, false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }
            xmlEnvio = _servicoAssinaturaDigital.XmlStringAssinado;

            var xml = GerarEnvelope("CancelarNfse.Execute", xmlEnvio);

            // The certificate is used only for signing here and is not passed to SoapRequest.
            return SoapRequest(uri, xml, soapAction: "Abrasf2action/ACANCELARNFSE.Execute");
        }

        /// <summary>
        /// Takes no certificate: the query is neither validated against a certificate nor signed,
        /// only round-tripped and wrapped.
        /// </summary>
        public bool ConsultarNfsePorRps(string uri, string xmlDados)
        {
            // Called without the second argument, so SetNamespaces applies its default where the
            // other operations pass false.
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd");
            ConsultarNfseRpsEnvio envio;
            try
            {
                envio = xmlDados.XmlToObject<ConsultarNfseRpsEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            var xmlEnvio = envio.ToXmlString();

            var xml = GerarEnvelope("ConsultarNfsePorRps.Execute", xmlEnvio);

            return SoapRequest(uri, xml, soapAction: "Abrasf2action/ACONSULTARNFSEPORRPS.Execute");
        }

        /// <summary>
        /// Builds soapenv:Envelope/Body/abr:{metodo}/abr:Entrada with xmlDados added as text.
        /// LINQ to XML escapes that text, so Entrada carries the message as an escaped string,
        /// with &lt;Rps&gt; written as &amp;lt;Rps&amp;gt;.
        /// </summary>
        public static XDocument GerarEnvelope(string metodo, string xmlDados)
        {
            // Abrasf2 is bound to the abr prefix on Envelope, and both the operation element and
            // Entrada are in that namespace, e.g. abr:CancelarNfse.Execute/abr:Entrada.
            XNamespace abr = "Abrasf2";
            return new XDocument(
                new XElement(Soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                    new XAttribute(XNamespace.Xmlns + "abr", abr),
                    new XElement(Soapenv + "Header"),
                    new XElement(Soapenv + "Body",
                        new XElement(abr + metodo,
                            new XElement(abr + "Entrada", xmlDados)))));
        }
    }
}
