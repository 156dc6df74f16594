/*
 * Takes a procedure authorization request over SOAP, forwards its XML to the backend service with
 * the SOLICITACAO_PROCEDIMENTOS code, and returns the backend's XML reply parsed as
 * autorizacaoProcedimentoWS. The request and the reply are logged under one timestamped name. The
 * whole sequence, logging included, sits in one try block whose catch rethrows with a shortened
 * message.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Configuration;
using Pelnerex.Dratarel.Integracao.WebRef.Progress;
using Pelnerex.Dratarel.WsUtil;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WsTiss30301
{
    #pragma warning disable 1591

    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Xml;
    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
    using Fenbetec.Dominio.Extensoes;

    /// <summary>
    /// ctm_solicitacaoLote is made known to the XML serializer next to SignatureType.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoProcedimento_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ctm_solicitacaoLote))]
    public class tissSolicitacaoProcedimento : System.Web.Services.WebService
    {

        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("autorizacaoProcedimentoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoProcedimentoWS solicitacaoProcedimentoWS)
        {

            // The try wraps every step, so even a failure to write the request log or to read the
            // configuration is rethrown through the catch below.
            try
            {
                #region Log

                var logReq = solicitacaoProcedimentoWS.ToXmlString();
                string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
                String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissSolicitacaoProcedimento.log";

                WsUtil.LogWs.GeraLogWebService(path, nomeArq, logReq);

                #endregion

                String url = ConfigurationManager.AppSettings["urlWSProgress"];

                webServiceTissService service = new webServiceTissService();
                service.Url = url;

                string logResp;
                // Besides the XML, the code string is the only argument that varies across these
                // services.
                service.webServiceTiss(logReq, "SOLICITACAO_PROCEDIMENTOS", out logResp);
                var autorizacaoProcedimentoWS = logResp.XmlToObject<autorizacaoProcedimentoWS>();

                #region Log

                WsUtil.LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + autorizacaoProcedimentoWS.ToXmlString());

                #endregion

                return autorizacaoProcedimentoWS;
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when there is one: a failure that
                // wraps another reports the inner text, and otherwise the outer message is used.
                // Either way, the new exception carries no inner exception or original stack.
                throw new Exception(ex.InnerException?.Message ?? ex.Message);
            }
        }
    }
}
