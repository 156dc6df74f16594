/*
 * Handles TISS procedure-authorization requests over SOAP and forwards them to a back end chosen
 * by configuration. The solicitacaoProcedimentoWS message is turned into an XML string. That
 * string goes to IntegracaoFileSystem.Send with the header's transaction sequence number, or to
 * WebServiceProgress.Send with "SOLICITACAO_PROCEDIMENTOS". The autorizacaoProcedimentoWS that
 * Send returns is passed back as the SOAP reply. The ctm_solicitacaoLote type is registered
 * through XmlInclude so the serializer recognizes it in place of its base type.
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
    ///Métodos para solicitação de procedimentos e itens assistenciais TISS
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoProcedimento_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30303")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ctm_solicitacaoLote))]
    [System.Web.Services.WebServiceAttribute(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30303")]
    public class tissSolicitacaoProcedimento : System.Web.Services.WebService
    {
        
        /// <summary>
        /// The solicitacaoProcedimentoWS element is the bare SOAP body. The authorization answer is
        /// written as the autorizacaoProcedimentoWS element, with the whole body in the TISS schema
        /// namespace.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("autorizacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        public autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoProcedimentoWS solicitacaoProcedimentoWS)
        {

            #region CONTROLE TMP.

            Boolean integrar = false;

            // The integracaoFileSystem setting is read on every call. A missing key selects the
            // WebServiceProgress branch, and a value other than true or false throws a
            // FormatException.
            integrar = Convert.ToBoolean(ConfigurationManager.AppSettings["integracaoFileSystem"]);


            if (integrar) //CHAMA NORMAL
            {
                // This sequence number keys the exchange on the file-system route. The request
                // must carry the transaction identification block in its header.
                string IDTransacao = solicitacaoProcedimentoWS.cabecalho.identificacaoTransacao.sequencialTransacao;
                string solicitacaoEntrada = (solicitacaoProcedimentoWS.ToXmlString());
                autorizacaoProcedimentoWS solicitacaoSaida = (Pelnerex.Dratarel.WsUtil.IntegracaoFileSystem.Send<autorizacaoProcedimentoWS>(solicitacaoEntrada, IDTransacao));
                return solicitacaoSaida;
            }

            #endregion CONTROLE TMP.

            #region CORPO ORIGINAL.

            else //CHAMA NOVO
            {
                string solicitacaoEntrada = (solicitacaoProcedimentoWS.ToXmlString());

                // Here the operation code is the only routing information.
                // "SOLICITACAO_PROCEDIMENTOS" tells WebServiceProgress that the XML is a procedure
                // request.
                autorizacaoProcedimentoWS solicitacaoSaida = (Pelnerex.Dratarel.WsUtil.WebServiceProgress.Send<autorizacaoProcedimentoWS>(solicitacaoEntrada, "SOLICITACAO_PROCEDIMENTOS"));

                return solicitacaoSaida;
            }

            #endregion CORPO ORIGINAL.
        }
    }
}
