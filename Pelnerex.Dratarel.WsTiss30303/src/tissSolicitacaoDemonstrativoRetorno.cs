/*
 * Serves TISS requests for payment statements over SOAP by forwarding them to a back end picked by
 * configuration. The solicitacaoDemonstrativoRetornoWS message is serialized to XML on both paths.
 * With integracaoFileSystem true, the XML goes to IntegracaoFileSystem.Send along with the
 * header's transaction sequence number. Otherwise it goes to WebServiceProgress.Send with
 * "SOLIC_DEMONSTRATIVO_RETORNO". The demonstrativoRetornoWS that Send returns is the reply. The
 * XmlInclude of ct_contaMedicaResumo lets that derived type appear where its base type is
 * declared.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Configuration;

using Pelnerex.Ans.Tiss.Dominio;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Dratarel.WsUtil;

namespace Pelnerex.Dratarel.WsTiss30303
{
    /// <summary>
    /// Métodos para provimento de demonstrativos de retorno de Guias TISS
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoDemonstrativoRetorno_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_contaMedicaResumo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30303")]
    public class tissSolicitacaoDemonstrativoRetorno : System.Web.Services.WebService
    {

        /// <summary>
        /// The request element is the whole SOAP body in literal, bare style. The returned
        /// statement is serialized as the demonstrativoRetornoWS element in the TISS schema
        /// namespace.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("demonstrativoRetornoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public demonstrativoRetornoWS tissSolicitacaoDemonstrativoRetorno_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoDemonstrativoRetornoWS solicitacaoDemonstrativoRetornoWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The setting is evaluated per call and decides which Send handles the request. An
            // absent key yields false, while an unparseable value throws before any routing.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The file-system route needs the header's transaction sequence number as its key.
                // A request lacking cabecalho.identificacaoTransacao cannot reach that route.
                string IDTransacao = solicitacaoDemonstrativoRetornoWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string solicitacaodemonstrativoEntrada = (solicitacaoDemonstrativoRetornoWS.ToXmlString());
                demonstrativoRetornoWS solicitacaodemonstrativoSaida = (Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<demonstrativoRetornoWS>(solicitacaodemonstrativoEntrada, IDTransacao));
                return solicitacaodemonstrativoSaida;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string solicitacaodemonstrativoEntrada = (solicitacaoDemonstrativoRetornoWS.ToXmlString());

                // Only the operation code travels with the XML here. "SOLIC_DEMONSTRATIVO_RETORNO"
                // is what ties the payload to the statement request rather than to another TISS
                // operation.
                demonstrativoRetornoWS solicitacaodemonstrativoSaida =  (Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<demonstrativoRetornoWS>(solicitacaodemonstrativoEntrada, "SOLIC_DEMONSTRATIVO_RETORNO"));

                return solicitacaodemonstrativoSaida;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
