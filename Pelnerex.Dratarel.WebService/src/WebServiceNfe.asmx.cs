/*
 * Exposes one SOAP operation that routes electronic invoice requests to a ServicoNfe instance
 * according to a service type given as text. Each ServicoNfe call takes the environment, issuing
 * state, data version, XML and a certificate serial number read from configuration, and reports
 * success as a bool. The call leaves either the result XML or its messages on the instance, and
 * Send returns whichever applies as a string.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using Pelnerex.Sefaz.Nfe.Dominio.ObjetosValor;
using Pelnerex.Sefaz.Nfe.Dominio.Servicos;
using Pelnerex.WebService.Dominio;
using System.Configuration;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WebService
{
    /// <summary>
    /// Web Service responsável pela transmissão das Notas Fiscais Eletrônicas.
    /// </summary>
    [WebService(Namespace = "http://operadora.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServiceNfe : AnWebService
    {
        /// <summary>
        /// ASMX creates a service instance per request, so this ServicoNfe, along with the
        /// Mensagens and SoapResultXml it carries, belongs to a single call.
        /// </summary>
        private readonly ServicoNfe _servicoNfe;

        public WebServiceNfe()
        {
            _servicoNfe = new ServicoNfe();
        }

        [WebMethod]
        public string Send(int tipoAmbiente, string tipoServico, int ufEmitente, string vesaoDados, string xml)
        {
            // Enum.Parse is case-sensitive, accepts numeric strings, and throws ArgumentException
            // for a name that is not a TipoServico member, which reaches the caller as a SOAP
            // fault.
            var tipoServicoEnum = (TipoServico) Enum.Parse(typeof(TipoServico), tipoServico);

            var certificadoAssinatura = ConfigurationManager.AppSettings["certificadoNfeSerialNumber"];
            // The integer arguments are cast to TipoAmbiente and Uf without range checks, and each
            // implemented branch reads Mensagens or SoapResultXml only after its call has run,
            // because that call fills them.
            switch (tipoServicoEnum)
            {
                case TipoServico.RecepcaoEvento:
                    // RecepcaoEvento is handled only by the cancellation event method.
                    return !_servicoNfe.RecepcaoEventoCancelamento((TipoAmbiente)tipoAmbiente, (Uf)ufEmitente, vesaoDados, xml, certificadoAssinatura) ? _servicoNfe.Mensagens.ToStringList() : _servicoNfe.SoapResultXml;
                case TipoServico.NfeConsultaCadastro:
                    // Unimplemented types answer with a plain text message instead of failing, so
                    // callers must tell this text apart from XML.
                    return "Serviço não implementado!";
                case TipoServico.NfeStatusServico:
                    return "Serviço não implementado!";
                case TipoServico.NfeConsultaProtocolo:
                    return !_servicoNfe.NfeConsultaProtocolo((TipoAmbiente)tipoAmbiente, (Uf)ufEmitente, vesaoDados, xml, certificadoAssinatura) ? _servicoNfe.Mensagens.ToStringList() : _servicoNfe.SoapResultXml;                    
                case TipoServico.NfeInutilizacao:
                    return "Serviço não implementado!";
                case TipoServico.NFeAutorizacao:
                    
                    return !_servicoNfe.NfeAutorizacao((TipoAmbiente)tipoAmbiente, (Uf)ufEmitente, vesaoDados, xml, certificadoAssinatura) ? _servicoNfe.Mensagens.ToStringList() : _servicoNfe.SoapResultXml;
                
                case TipoServico.NFeRetAutorizacao:
                    return !_servicoNfe.NfeRetAutorizacao((TipoAmbiente)tipoAmbiente, (Uf)ufEmitente, vesaoDados, xml, certificadoAssinatura) ? _servicoNfe.Mensagens.ToStringList() : _servicoNfe.SoapResultXml;
                default:
                    return "Serviço não implementado!";
            }
        }
    }
}
