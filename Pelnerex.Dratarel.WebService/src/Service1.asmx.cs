/*
 * Exposes one SOAP method, Send, which forwards caller-supplied PTU Batch XML to the remote
 * service with a client certificate and returns the reply as text. Send parses the version and
 * method names and validates the certificate whose serial number is in app settings. For
 * setLoteInadimplencia, it then builds the endpoint with GetUrl and posts through ServicoSoap.
 * Every outcome, reply or error, is returned as a string, so callers cannot tell them apart by
 * type.
 */
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Pelnerex.WebService.Dominio;
using Fenbetec.Dominio.Extensoes;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Services;
using Pelnerex.WebService.Dominio.Extensoes;
using System.Net;
using System.Web.Services.Protocols;
using Pelnerex.WebService.Dominio.ObjetosValor;

namespace Pelnerex.Dratarel.WebService
{
    /// <summary>
    /// Descrição resumida de WebServicePtuBatch
    /// </summary>
    [WebService(Namespace = "http://vendor.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class WebServicePtuBatch : AnWebService
    {
        #region Atributos

        /// <summary>
        /// Send reads state from both helpers right after calling them: Mensagens on failure and
        /// ResponseContentBody on success.
        /// </summary>
        private readonly ServicoCertificado _servicoCertificado;
        private readonly ServicoSoap _servicoSoap;

        #endregion Atributos

        #region Construtores

        public WebServicePtuBatch()
        {
            _servicoCertificado = new ServicoCertificado();
            _servicoSoap = new ServicoSoap();
        }

        #endregion Construtores

        #region Metodos

        [WebMethod]
        public string Send(string versao, int tipoOperacao, string codigoMetodo, string xml)
        {
            try
            {
                versao = versao.RemoveMascara();

                // Only this exact declaration text is stripped, so one carrying an encoding
                // attribute stays in place. A null xml throws here, and the outer catch reports
                // it.
                xml = xml.Replace("<?xml version=\"1.0\" ?>", string.Empty);

                // Enum.Parse is case-sensitive and throws on an unknown name, and the outer catch
                // returns that message. A numeric string also parses, even to an undefined value.
                var versaoPtuBatch = (VersaoPtuBatch)Enum.Parse(typeof(VersaoPtuBatch), versao);

                // The cast does not check the number, so an undefined value reaches GetUrl and
                // gets no server.
                var tipoOperacaoPtu = (TipoOperacaoPtu)tipoOperacao;

                var codigoMetodoPtuBatch = (CodigoMetodoPtuBatch)Enum.Parse(typeof(CodigoMetodoPtuBatch), codigoMetodo);

                var certificadoPtuBatchSerialNumber = ConfigurationManager.AppSettings["certificadoPtuBatchSerialNumber"];

                // Returns early with the certificate service's messages when ValidaCertificado
                // rejects the serial number configured in certificadoPtuBatchSerialNumber.
                if (_servicoCertificado.ValidaCertificado(certificadoPtuBatchSerialNumber, StoreLocation.LocalMachine, X509FindType.FindBySerialNumber) == false)
                {
                    return _servicoCertificado.Mensagens.ToStringList();
                }

                var certificado = _servicoCertificado.GetCertificado();

                // Only V91, V100, V110 and V113 get past this switch; V80, V90 and any other
                // version end at the not-homologated message, even though GetUrl maps them.
                switch (versaoPtuBatch)
                {
                    case VersaoPtuBatch.V91:
                    case VersaoPtuBatch.V100:
                    case VersaoPtuBatch.V110:
                    case VersaoPtuBatch.V113:

                        switch (codigoMetodoPtuBatch)
                        {
                            // setLoteInadimplencia is the only method sent; any other method for
                            // an accepted version returns an empty string.
                            case CodigoMetodoPtuBatch.setLoteInadimplencia:

                                var requestContentBody = $@"{xml}";

                                try
                                {
                                    // This setting is process-wide, so the operating system picks
                                    // the TLS protocol for every later connection, not just this
                                    // one.
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                     
                                    var url = GetUrl(versaoPtuBatch, tipoOperacaoPtu, codigoMetodoPtuBatch);

                                    if (_servicoSoap.SoapRequest(url, null, requestContentBody, ContentType.TextXml, certificado) == false)
                                    {
                                        return _servicoSoap.Mensagens.ToStringList();
                                    }

                                    // Entity-encoded content in the reply, such as &lt;, is
                                    // decoded back to markup before it is returned.
                                    return HttpUtility.HtmlDecode(_servicoSoap.ResponseContentBody);
                                }
                                catch (SoapHeaderException she)
                                {
                                    // SoapHeaderException derives from SoapException, so the
                                    // language requires its catch to come first; it returns only
                                    // the plain message, while other SOAP faults go through
                                    // GetMessageComplete.
                                    return she.Message;
                                }
                                catch (SoapException se)
                                {
                                    return se.GetMessageComplete();
                                }
                                catch (WebException we)
                                {
                                    return we.Message;
                                }
                                catch (Exception e)
                                {
                                    return e.Message;
                                }
                        }

                        return string.Empty;
                }

                return $"A versão {versao} do PTU Batch não está homologada!";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Builds the endpoint as the server plus the method path; for example, TA with V110 and
        /// setLoteInadimplencia gives the urlPtuBatch value followed by
        /// /inadimplencia/v2/solicitarBaixa.
        /// </summary>
        private static string GetUrl(VersaoPtuBatch versaoPtuBatch, TipoOperacaoPtu tipoOperacaoPtu, CodigoMetodoPtuBatch codigoMetodoPtuBatch)
        {
            string urlServidor;

            // An unknown operation type leaves the server empty, so only the path is returned.
            // The servers come from the settings urlPtuBatch and urlPtuBatchHomologacao when present.
            switch (tipoOperacaoPtu)
            {
                case TipoOperacaoPtu.TA:
                    urlServidor = ConfigurationManager.AppSettings["urlPtuBatch"] ?? "https://cmbsvc.daldaren.coop.br:443/ws";
                    break;
                case TipoOperacaoPtu.HML:
                    urlServidor = ConfigurationManager.AppSettings["urlPtuBatchHomologacao"] ?? "https://cmbsvchml.daldaren.coop.br/ws";
                    break;
                case TipoOperacaoPtu.HMLU:
                    urlServidor = ConfigurationManager.AppSettings["urlPtuBatchHomologacao"] ?? "https://cmbsvchml.daldaren.coop.br/ws";
                    break;
                default:
                    urlServidor = string.Empty;
                    break;
            }

            string versaoPtu;

            // V100, V110 and V113 put v2 into the path, while V80, V90, V91 and unknown versions
            // put nothing there.
            switch (versaoPtuBatch)
            {
                case VersaoPtuBatch.V80:
                case VersaoPtuBatch.V90:
                case VersaoPtuBatch.V91:
                    versaoPtu = string.Empty;
                    break;
                case VersaoPtuBatch.V100:
                case VersaoPtuBatch.V110:
                case VersaoPtuBatch.V113:
                    versaoPtu = "v2";
                    break;
                default:
                    versaoPtu = string.Empty;
                    break;
            }

            string urlMetodo;

            switch (codigoMetodoPtuBatch)
            {
                case CodigoMetodoPtuBatch.setLoteInadimplencia:
                    urlMetodo = $"/inadimplencia/{versaoPtu}/solicitarBaixa";
                    break;
                // Any other method gets no path, so only the server is returned, or an empty
                // string when the server is empty too.
                default:
                    urlMetodo = string.Empty;
                    break;
            }

            return $"{urlServidor}{urlMetodo}";
        }

        #endregion Metodos
    }
}
