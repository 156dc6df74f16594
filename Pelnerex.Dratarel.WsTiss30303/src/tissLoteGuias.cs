/*
 * Accepts TISS guide batches over SOAP and relays them to one of two back ends, selected by
 * configuration. The loteGuiasWS message is serialized to an XML string. That string is sent
 * through IntegracaoFileSystem.Send, keyed by the header's transaction sequence number, or through
 * WebServiceProgress.Send, tagged "ENVIO_LOTE_GUIAS". The typed protocoloRecebimentoWS that Send
 * produces is returned as the response. The XmlInclude entries let the serializer accept the
 * executed-procedure subtypes wherever the message declares their base type.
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
    /// Métodos para recebimento de guias TISS
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissLoteGuias_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30303")]
    public class tissLoteGuias : System.Web.Services.WebService
    {

        /// <summary>
        /// The loteGuiasWS element is bound directly as the SOAP body, with no wrapper. The
        /// protocoloRecebimentoWS result becomes the whole response body.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoWS tissLoteGuias_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] loteGuiasWS loteGuiasWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The integracaoFileSystem setting is reread on each request. Missing means false, and
            // any value other than true or false raises a FormatException from Convert.ToBoolean.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The sequence number from the batch header identifies this exchange on the
                // file-system route. The header and its transaction block must be present.
                string IDTransacao = loteGuiasWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string loteGuiasEntrada = (loteGuiasWS.ToXmlString());
                protocoloRecebimentoWS loteGuiasRetorno = (
                    Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<protocoloRecebimentoWS>(loteGuiasEntrada, IDTransacao));
                return loteGuiasRetorno;
            }

            #endregion CONTROLE TMP.

            else //CHAMA NOVO
            {
                string loteGuiasEntrada = (loteGuiasWS.ToXmlString());

                // Without a transaction key, the operation code "ENVIO_LOTE_GUIAS" is how
                // WebServiceProgress tells this payload apart from the other services' messages.
                protocoloRecebimentoWS loteGuiasRetorno = (
                    Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<protocoloRecebimentoWS>(loteGuiasEntrada, "ENVIO_LOTE_GUIAS"));

                return loteGuiasRetorno;
            }
        }
    }
}
