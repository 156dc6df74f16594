/*
 * Runs the NF-e web-service operations here (authorization, authorization result, protocol query
 * and cancellation event) through one pattern. It resolves the service URL for environment and
 * state, validates the certificate found by serial number in the LocalMachine store, signs the
 * payload where required, wraps it in a SOAP 1.2 header and body, and sends it. The response is
 * then parsed into a return entity and serialized again. The three helper services are created
 * once per instance and reused by every call. Each method returns false at the first failing step
 * and replaces Mensagens with that helper's list, while the response properties keep values from
 * the previous call.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeAutorizacao;
using Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeConsulta;
using Pelnerex.Sefaz.Nfe.Dominio.Entidades.NfeRetAutorizacao;
using Pelnerex.Sefaz.Nfe.Dominio.Entidades.RecepcaoEvento;
using Pelnerex.WebService.Dominio.ObjetosValor;
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;

namespace Pelnerex.Sefaz.Nfe.Dominio.Servicos
{
    /// <summary>
    /// Serviço para auxílio da comunicação entre ambientes do consumidor e do webservice da receita
    /// </summary>
    public class ServicoNfe
    {

        /// <summary>
        /// Mensagens sobre o processo na classe
        /// </summary>
        public IList<string> Mensagens { get; set; }


        public string SoapRequestXml { get; set; }

        /// <summary>
        /// Set only after a successful SOAP call, to the raw response envelope; a failed call
        /// leaves the previous value.
        /// </summary>
        public string SoapResponseXml { get; set; }

        /// <summary>
        /// The parsed response serialized again without an XML declaration; like SoapResponseXml,
        /// it is set only on success.
        /// </summary>
        public string SoapResultXml { get; set; }

        /// <summary>
        /// Helper services shared by every method; their state, such as the signing service's
        /// message list and signed document, carries over between calls.
        /// </summary>
        private readonly ServicoCertificado _servicoCertificado;
        private readonly ServicoAssinaturaDigital _servicoAssinaturaDigital;
        private readonly ServicoSoap _servicoSoap;


        /// <summary>
        /// Construtor
        /// </summary>
        public ServicoNfe()
        {
            _servicoCertificado = new ServicoCertificado();
            _servicoAssinaturaDigital = new ServicoAssinaturaDigital();
            _servicoSoap = new ServicoSoap();

            //propriedade mensagens
            Mensagens = new List<string>();
        }

        /// <summary>
        /// Permite que seja executado solicitações de operação do serviço web NfeAutorizacao
        /// </summary>
        public bool NfeAutorizacao(TipoAmbiente tipoAmbiente, Uf uf, string versaoDados, string xml, string identificadorCertificado)
        {
            // The URL depends only on environment and state and is resolved before the certificate
            // is checked.
            var urlServico = EnviNfeV310.GetUrlNfeAutorizacao(tipoAmbiente, uf);

            // The identifier is looked up as a certificate serial number in the LocalMachine
            // store.
            if (!_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
            {
                // Replaces, rather than appends to, this instance's list with the list the helper
                // exposes.
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }
            // Follows a successful ValidaCertificado on the same helper instance; the certificate
            // obtained is used both for signing and for the SOAP request.
            var certificado = _servicoCertificado.GetCertificado();

            // Signs every infNFe element separately; since the signing service's messages
            // accumulate, a failure here also shows messages from earlier failed signings on this
            // instance.
            if (!_servicoAssinaturaDigital.Assinar(xml, "infNFe", certificado))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }
            // Read only after Assinar returned true, when XmlDocAssinado is set.
            var xmlAssinado = _servicoAssinaturaDigital.XmlStringAssinado;
            var header = EnviNfeV310.GetHeaderXml(uf, versaoDados);
            var body = EnviNfeV310.GetBodyXml(xmlAssinado);
            // Sends with the client certificate and the SOAP 1.2 envelope namespace; 100000 is
            // passed as the last argument, the same in every operation.
            if (!_servicoSoap.SoapRequest(urlServico, header, body, ContentType.ApplicationSoapXml, certificado,
                null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
            {
                Mensagens = _servicoSoap.Mensagens;
                return false;
            }

            SoapResponseXml = _servicoSoap.ResponseEnvelope;

            // The raw envelope is parsed into the authorization return entity, which is then
            // serialized into SoapResultXml.
            var returnObj = RetEnviNfeV310.GetRetEnviNfe(SoapResponseXml);

            SoapResultXml = returnObj.ToXmlOmitXmlDeclaration(true, true, true);

            return true;
        }


        /// <summary>
        /// Permite que seja verificado o resultado resultado do processamento do NfeAutorizacao
        /// </summary>
        public bool NfeRetAutorizacao(TipoAmbiente tipoAmbiente, Uf uf, string versaoDados, string xml, string identificadorCertificado)
        {
            // Same flow as NfeAutorizacao with the receipt-query classes, except that the xml is
            // sent as given, without signing.
            var urlServico = ConsReciNfeV310.GetUrlNfeRetAutorizacao(tipoAmbiente, uf);

            if (!_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }
            var certificado = _servicoCertificado.GetCertificado();

            var header = ConsReciNfeV310.GetHeaderXml(uf, versaoDados);
            var body = ConsReciNfeV310.GetBodyXml(xml);
            if (!_servicoSoap.SoapRequest(urlServico, header, body, ContentType.ApplicationSoapXml, certificado,
                null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
            {
                Mensagens = _servicoSoap.Mensagens;
                return false;
            }

            SoapResponseXml = _servicoSoap.ResponseEnvelope;

            var returnObj = RetConsReciNfeV310.GetRetConsReciNFe(SoapResponseXml);

            SoapResultXml = returnObj.ToXmlOmitXmlDeclaration(true, true, true);

            return true;
        }

        /// <summary>
        /// Permite que seja executado solicitações de operação do serviço NfeConsultaProtocolo
        /// </summary>
        public bool NfeConsultaProtocolo(TipoAmbiente tipoAmbiente, Uf uf, string versaoDados, string xml, string identificadorCertificado)
        {
            // Same flow as NfeRetAutorizacao with the consultation classes; the xml is again sent
            // unsigned.
            var urlServico = ConsSitNfeV310.GetUrlNfeConsulta(tipoAmbiente, uf);

            if (!_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }
            var certificado = _servicoCertificado.GetCertificado();

            var header = ConsSitNfeV310.GetHeaderXml(uf, versaoDados);
            var body = ConsSitNfeV310.GetBodyXml(xml);
            if (!_servicoSoap.SoapRequest(urlServico, header, body, ContentType.ApplicationSoapXml, certificado,
                null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
            {
                Mensagens = _servicoSoap.Mensagens;
                return false;
            }

            SoapResponseXml = _servicoSoap.ResponseEnvelope;

            var returnObj = RetConsSitNfeV310.GetRetConsSitNFe(SoapResponseXml);

            SoapResultXml = returnObj.ToXmlOmitXmlDeclaration(true, true, true);

            return true;
        }

        /// <summary>
        /// Permite que seja executado solicitações de operação do webservice RecepcaoEvento
        /// </summary>
        public bool RecepcaoEventoCancelamento(TipoAmbiente tipoAmbiente, Uf uf, string versaoDados, string xml, string identificadorCertificado)
        {
            // The cancellation event is signed before sending, like the authorization payload.
            var urlServico = EnvEventoCancNfeV100.GetUrlRecepcaoEvento(tipoAmbiente, uf);

            if (!_servicoCertificado.ValidaCertificado(identificadorCertificado, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber))
            {
                Mensagens = _servicoCertificado.Mensagens;
                return false;
            }
            var certificado = _servicoCertificado.GetCertificado();

            // Uses Assinar, not AssinarTagUnica, so a request containing several infEvento
            // elements gets one signature per event.
            if (!_servicoAssinaturaDigital.Assinar(xml, "infEvento", certificado))
            {
                Mensagens = _servicoAssinaturaDigital.Mensagens;
                return false;
            }
            var xmlAssinado = _servicoAssinaturaDigital.XmlStringAssinado;
            var header = EnvEventoCancNfeV100.GetHeaderXml(uf, versaoDados);
            var body = EnvEventoCancNfeV100.GetBodyXml(xmlAssinado);
            if (!_servicoSoap.SoapRequest(urlServico, header, body, ContentType.ApplicationSoapXml, certificado,
                null, "http://www.w3.org/2003/05/soap-envelope", null, 100000))
            {
                Mensagens = _servicoSoap.Mensagens;
                return false;
            }

            SoapResponseXml = _servicoSoap.ResponseEnvelope;

            // The response is parsed into the event return entity and serialized into
            // SoapResultXml as in the other operations.
            var returnObj = RetEnvEventoCancNfeV100.GetRetEnvEvento(SoapResponseXml);

            SoapResultXml = returnObj.ToXmlOmitXmlDeclaration(true, true, true);

            return true;
        }


    }
}
