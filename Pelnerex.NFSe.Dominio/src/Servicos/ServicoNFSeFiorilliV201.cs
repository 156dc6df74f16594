/*
 * Sends ABRASF-format NFS-e requests to a Fiorilli SOAP web service. Each public operation takes
 * its request as an XML string and deserializes it into a typed request class. It serializes the
 * object back with ABRASF as the default namespace and validates a certificate found by serial
 * number in the local machine store. Emission and cancellation also sign the XML. GerarEnvelope
 * then builds an envelope that holds the operation name as placeholder text, the request XML is
 * spliced over that text, and the inherited SoapRequest sends it. Any failing step returns false
 * and leaves its reason in Mensagens.
 */
using Pelnerex.NFSe.Dominio.Entidades.Fiorilli.NFSeFiorilliV201;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Pelnerex.NFSe.Dominio.Servicos
{
    /// <summary>
    /// Mensagens comes from the base class, and methods change it in two ways: a parse error is
    /// appended to the current list, while a certificate or signature error replaces the whole list
    /// with the helper service's own list.
    /// </summary>
    public class ServicoNFSeFiorilliV201 : ServicoSoap
    {
        /// <summary>
        /// Used for Envelope, Header and Body and bound to the soapenv prefix in GerarEnvelope.
        /// </summary>
        private static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Both helpers keep state between calls. GetCertificado takes no arguments and is read
        /// only after ValidaCertificado has succeeded, and the signer's result is read from
        /// XmlStringAssinado after each Assinar call.
        /// </summary>
        private readonly ServicoCertificado _servicoCertificado;
        private readonly ServicoAssinaturaDigital _servicoAssinaturaDigital;

        /// <summary>
        /// Each instance creates its own helpers, so their messages and signed output are not
        /// shared with other instances.
        /// </summary>
        public ServicoNFSeFiorilliV201()
        {
            _servicoCertificado = new ServicoCertificado();
            _servicoAssinaturaDigital = new ServicoAssinaturaDigital();
        }

        /// <summary>
        /// Synchronous lot emission: parse, reserialize, validate the certificate, sign twice, wrap
        /// in the envelope and send. The result is SoapRequest's boolean, or false at the first
        /// failing step.
        /// </summary>
        public bool RecepcionarLoteRpsSincrono(string uri, string xmlDados, string identificadorCertificado, string username, string password)
        {
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
            EnviarLoteRpsSincronoEnvio envio;
            try
            {
                // Any exception from deserialization is caught and turned into a message. Nothing
                // is signed or sent, and the certificate store is not touched.
                envio = xmlDados.XmlToObject<EnviarLoteRpsSincronoEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            // The empty prefix makes ABRASF the default namespace, so elements are written without
            // a prefix, and without the XML declaration, which cannot stand inside the envelope. Accents are kept.
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.abrasf.org.br/nfse.xsd");

            // What gets signed is the serializer's output for the typed object, not the caller's
            // original text, so element order and formatting follow the request class.
            var xmlAssinado = envio.ToXmlString(ns, omitXmlDeclaration: true);

            if (
                !_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine,
                    X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            // First signature, over the InfDeclaracaoPrestacaoServico element. On failure
            // Mensagens becomes the signer's list.
            if (!_servicoAssinaturaDigital.Assinar(xmlAssinado, "InfDeclaracaoPrestacaoServico", certificado, tagSignatureInterna: false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            var xmlRpsAssinado = _servicoAssinaturaDigital.XmlStringAssinado;

            // The input here is the output of the first signature, so the inner signature is
            // already in the document when LoteRps is signed. Signing in the other order would add
            // the inner signature into content the outer one already covers.
            if (!_servicoAssinaturaDigital.Assinar(xmlRpsAssinado, "LoteRps", certificado, tagSignatureInterna: false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            xmlAssinado = _servicoAssinaturaDigital.XmlStringAssinado;

            // The envelope is serialized without formatting, so the placeholder sits exactly as
            // ">recepcionarLoteRpsSincrono<" between the operation's opening tag and the username
            // element.
            var xml = GerarEnvelope("recepcionarLoteRpsSincrono", username, password).ToString(SaveOptions.DisableFormatting);
            // The signed XML is inserted as raw text. For example,
            // <ws:recepcionarLoteRpsSincrono>recepcionarLoteRpsSincrono<username> becomes
            // <ws:recepcionarLoteRpsSincrono><…signed request…><username>, without LINQ to XML
            // escaping or reformatting the signed markup.
            xml = xml.Replace(">recepcionarLoteRpsSincrono<", ">" + xmlAssinado + "<");

            // The SOAPAction is the operation name, and the validated certificate goes along with
            // the request.
            return SoapRequest(uri, xml, soapAction: "recepcionarLoteRpsSincrono", certificado: certificado);
        }

        /// <summary>
        /// Same steps as RecepcionarLoteRpsSincrono, including the two signatures in the same
        /// order. Only the request class, placeholder and SOAPAction (recepcionarLoteRps) differ.
        /// </summary>
        public bool RecepcionarLoteRps(string uri, string xmlDados, string identificadorCertificado, string username, string password)
        {
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
            EnviarLoteRpsEnvio envio;
            try
            {
                envio = xmlDados.XmlToObject<EnviarLoteRpsEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.abrasf.org.br/nfse.xsd");

            var xmlAssinado = envio.ToXmlString(ns, omitXmlDeclaration: true);

            if (
                !_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine,
                    X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            if (!_servicoAssinaturaDigital.Assinar(xmlAssinado, "InfDeclaracaoPrestacaoServico", certificado, tagSignatureInterna: false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            var xmlRpsAssinado = _servicoAssinaturaDigital.XmlStringAssinado;

            if (!_servicoAssinaturaDigital.Assinar(xmlRpsAssinado, "LoteRps", certificado, tagSignatureInterna: false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            xmlAssinado = _servicoAssinaturaDigital.XmlStringAssinado;

            var xml = GerarEnvelope("recepcionarLoteRps", username, password).ToString(SaveOptions.DisableFormatting);
            xml = xml.Replace(">recepcionarLoteRps<", ">" + xmlAssinado + "<");

            return SoapRequest(uri, xml, soapAction: "recepcionarLoteRps", certificado: certificado);
        }

        /// <summary>
        /// Cancellation signs once, over InfPedidoCancelamento, and sends under the cancelarNfse
        /// operation.
        /// </summary>
        public bool CancelarNFSe(string uri, string xmlDados, string identificadorCertificado, string username, string password)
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

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.abrasf.org.br/nfse.xsd");

            var xmlAssinado = envio.ToXmlString(ns, omitXmlDeclaration: true);

            if (
                !_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine,
                    X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            if (!_servicoAssinaturaDigital.Assinar(xmlAssinado, "InfPedidoCancelamento", certificado, tagSignatureInterna: false))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }

            xmlAssinado = _servicoAssinaturaDigital.XmlStringAssinado;

            // The name given to GerarEnvelope and the text searched by Replace must match exactly,
            // including case. Otherwise nothing is replaced and the envelope goes out carrying the
            // operation name instead of the request.
            var xml = GerarEnvelope("cancelarNfse", username, password).ToString(SaveOptions.DisableFormatting);
            xml = xml.Replace(">cancelarNfse<", ">" + xmlAssinado + "<");

            return SoapRequest(uri, xml, soapAction: "cancelarNfse", certificado: certificado);
        }

        /// <summary>
        /// Query by RPS: the request is not signed. The certificate is still validated and passed
        /// to SoapRequest, so a missing or invalid certificate stops the query as well.
        /// </summary>
        public bool ConsultarNfsePorRps(string uri, string xmlDados, string identificadorCertificado, string username, string password)
        {
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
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

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.abrasf.org.br/nfse.xsd");

            // xmlAssinado holds the serialized request unsigned.
            var xmlAssinado = envio.ToXmlString(ns, omitXmlDeclaration: true);

            if (
                !_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine,
                    X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            var xml = GerarEnvelope("consultarNfsePorRps", username, password).ToString(SaveOptions.DisableFormatting);
            xml = xml.Replace(">consultarNfsePorRps<", ">" + xmlAssinado + "<");

            return SoapRequest(uri, xml, soapAction: "consultarNfsePorRps", certificado: certificado);
        }

        /// <summary>
        /// Same unsigned flow as ConsultarNfsePorRps. Here the operation name is kept in metodo, so
        /// the envelope and the placeholder search use one string.
        /// </summary>
        public bool ConsultarNfsePorFaixa(string uri, string xmlDados, string identificadorCertificado, string username, string password)
        {
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
            ConsultarNfseFaixaEnvio envio;
            try
            {
                envio = xmlDados.XmlToObject<ConsultarNfseFaixaEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.abrasf.org.br/nfse.xsd");

            var xmlAssinado = envio.ToXmlString(ns, omitXmlDeclaration: true);

            if (
                !_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine,
                    X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            var metodo = "consultarNfsePorFaixa";
            var xml = GerarEnvelope(metodo, username, password).ToString(SaveOptions.DisableFormatting);
            xml = xml.Replace(">" + metodo + "<", ">" + xmlAssinado + "<");

            return SoapRequest(uri, xml, soapAction: "consultarNfsePorFaixa", certificado: certificado);
        }

        /// <summary>
        /// Lot query, built the same way as ConsultarNfsePorFaixa: unsigned request, validated
        /// certificate, placeholder replaced by the serialized XML.
        /// </summary>
        public bool ConsultarLoteRps(string uri, string xmlDados, string identificadorCertificado, string username, string password)
        {
            xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);
            ConsultarLoteRpsEnvio envio;
            try
            {
                envio = xmlDados.XmlToObject<ConsultarLoteRpsEnvio>();
            }
            catch (Exception e)
            {
                Mensagens.Add("Erro na serialização do xml: " + e.Message);
                return false;
            }

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.abrasf.org.br/nfse.xsd");

            var xmlAssinado = envio.ToXmlString(ns, omitXmlDeclaration: true);

            if (
                !_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine,
                    X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }

            var certificado = _servicoCertificado.GetCertificado();

            var metodo = "consultarLoteRps";
            var xml = GerarEnvelope(metodo, username, password).ToString(SaveOptions.DisableFormatting);
            xml = xml.Replace(">" + metodo + "<", ">" + xmlAssinado + "<");

            return SoapRequest(uri, xml, soapAction: "consultarLoteRps", certificado: certificado);
        }

        /// <summary>
        /// Builds an envelope with an empty Header and a Body containing ws:{metodo}. That element
        /// holds metodo as a text node, followed by username and password elements in no namespace.
        /// LINQ to XML escapes the credential values, and a null value gives an empty element.
        /// </summary>
        private static XDocument GerarEnvelope(string metodo, string username, string password)
        {
            XNamespace ws = "http://ws.issweb.fiorilli.com.br/";
            return new XDocument(
                new XElement(Soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                    new XAttribute(XNamespace.Xmlns + "ws", ws),
                    new XAttribute(XNamespace.Xmlns + "xd", "http://www.w3.org/2000/09/xmldsig#"),
                    new XElement(Soapenv + "Header"),
                    new XElement(Soapenv + "Body",
                        new XElement(ws + metodo,
                            metodo,
                            new XElement("username", username),
                            new XElement("password", password)))));
        }
    }
}
