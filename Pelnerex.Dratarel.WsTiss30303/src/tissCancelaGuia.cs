/*
 * Exposes the TISS guide-cancellation SOAP operation and relays each request to one of two back
 * ends, chosen by configuration. The incoming cancelaGuiaWS message is first serialized to an XML
 * string. That string goes to IntegracaoFileSystem.Send, keyed by the header's transaction
 * sequence number, or to WebServiceProgress.Send, keyed by the operation code "CANCELA_GUIA". The
 * typed reciboCancelaGuiaWS that Send returns is the response, unchanged.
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
    /// Métodos para envio de solicitações de cancelamento de guias TISS
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissCancelaGuia_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30303")]
    public class tissCancelaGuia : System.Web.Services.WebService
    {

        /// <summary>
        /// With bare, literal document style, the cancelaGuiaWS element is the whole SOAP body. The
        /// receipt element is the whole response body, and both are in the TISS schema namespace.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("reciboCancelaGuiaWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public reciboCancelaGuiaWS tissCancelaGuia_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] cancelaGuiaWS cancelaGuiaWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The integracaoFileSystem app setting is read on every call, not cached. A missing
            // key converts to false and selects the WebServiceProgress route. A value that is
            // neither true nor false makes Convert.ToBoolean throw before anything is sent.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The header's transaction sequence number is the key the file-system route
                // receives for this exchange. The message must therefore carry
                // cabecalho.identificacaoTransacao.
                string IDTransacao = cancelaGuiaWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string cancelaguiaEntrada = (cancelaGuiaWS.ToXmlString());
                reciboCancelaGuiaWS cancelaguiaSaida = (Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<reciboCancelaGuiaWS>(cancelaguiaEntrada, IDTransacao));
                return cancelaguiaSaida;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string cancelaguiaEntrada = (cancelaGuiaWS.ToXmlString());

                // This route gets no transaction key, only the operation code. The code is the
                // sole indication of which TISS operation the XML payload belongs to.
                reciboCancelaGuiaWS cancelaguiaSaida = (
                    Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<reciboCancelaGuiaWS>(cancelaguiaEntrada, "CANCELA_GUIA"));

                return cancelaguiaSaida;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
