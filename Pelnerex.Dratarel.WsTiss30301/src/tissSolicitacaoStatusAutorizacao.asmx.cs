/*
 * Answers an authorization-status query by relaying the request's XML to the backend service under
 * the SOLICITA_STATUS_AUTORIZACAO code and returning the reply parsed into situacaoAutorizacaoWS.
 * The request is logged before the call and the reply after it, both with the same path and file
 * name, so a failed call leaves only the request logged.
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

    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoStatusAutorizacao_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    public class tissSolicitacaoStatusAutorizacao : System.Web.Services.WebService
    {

        /// <summary>
        /// The return element name and namespace are fixed here, so the reply is serialized as
        /// situacaoAutorizacaoWS in the TISS schema namespace whatever the method is called.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("situacaoAutorizacaoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoAutorizacaoWS tissSolicitacaoStatusAutorizacao_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusAutorizacaoWS solicitacaoStatusAutorizacaoWS)
        {
            #region Log

            // The request is serialized once, and that string serves both the log and the backend
            // call.
            var logReq = solicitacaoStatusAutorizacaoWS.ToXmlString();
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissSolicitacaoStatusAutorizacao.log";

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            // The URL is read on each call and assigned to the new client before use, and the
            // client is not shared between requests.
            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            service.Url = url;

            string logResp;
            service.webServiceTiss(logReq, "SOLICITA_STATUS_AUTORIZACAO", out logResp);
            // The parsed object, not the raw string, is what gets logged and returned.
            var situacaoAutorizacaoWS = logResp.XmlToObject<situacaoAutorizacaoWS>();

            #region Log

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + situacaoAutorizacaoWS.ToXmlString());

            #endregion

            return situacaoAutorizacaoWS;
        }
    }
}
