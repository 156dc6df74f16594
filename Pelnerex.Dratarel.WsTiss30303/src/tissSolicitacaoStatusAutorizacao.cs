/*
 * Answers TISS queries about a guide's authorization status by forwarding them to a back end
 * selected in configuration. The solicitacaoStatusAutorizacaoWS message is serialized to XML once
 * per branch. With integracaoFileSystem true, the XML is sent through IntegracaoFileSystem.Send
 * keyed by the header's transaction sequence number. Otherwise it is sent through
 * WebServiceProgress.Send with "SOLICITA_STATUS_AUTORIZACAO". The typed situacaoAutorizacaoWS that
 * Send returns goes back to the caller as the SOAP response.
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
    /// Métodos para solicitação do status de autorização de guia TISS
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoStatusAutorizacao_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30303")]
    public class tissSolicitacaoStatusAutorizacao : System.Web.Services.WebService
    {
        
        /// <summary>
        /// In bare literal style, the query element is the whole SOAP body. The
        /// situacaoAutorizacaoWS result is the whole response body.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("situacaoAutorizacaoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoAutorizacaoWS tissSolicitacaoStatusAutorizacao_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusAutorizacaoWS solicitacaoStatusAutorizacaoWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The route is chosen fresh for each request. An absent setting counts as false, and a
            // non-boolean string makes Convert.ToBoolean throw before the query is serialized.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // The file-system route is keyed by this header sequence number. The query's
                // header therefore has to include identificacaoTransacao.
                string IDTransacao = solicitacaoStatusAutorizacaoWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string solicitacaoEntrada = (solicitacaoStatusAutorizacaoWS.ToXmlString());
                situacaoAutorizacaoWS solicitacaoSaida = (Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<situacaoAutorizacaoWS>(solicitacaoEntrada, IDTransacao));
                return solicitacaoSaida;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string solicitacaoEntrada = (solicitacaoStatusAutorizacaoWS.ToXmlString());

                // WebServiceProgress receives no transaction key on this branch.
                // "SOLICITA_STATUS_AUTORIZACAO" is the sole marker of which operation the XML
                // belongs to.
                situacaoAutorizacaoWS solicitacaoSaida = (Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<situacaoAutorizacaoWS>(solicitacaoEntrada, "SOLICITA_STATUS_AUTORIZACAO"));

                return solicitacaoSaida;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
