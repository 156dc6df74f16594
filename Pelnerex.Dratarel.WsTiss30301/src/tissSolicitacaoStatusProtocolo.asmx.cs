/*
 * Relays a protocol-status query from a SOAP caller to the backend service. Its XML is logged and
 * sent with the SOLIC_STATUS_PROTOCOLO code, and the XML the backend returns is parsed into
 * situacaoProtocoloWS, logged and returned. Each call creates its own client and log name, and
 * nothing is shared between calls.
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

    /// <summary>
    /// Three procedure types are registered with the serializer besides SignatureType, so it can
    /// handle them where a base type is declared.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoStatusProtocolo_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoAutorizado))]
    public class tissSolicitacaoStatusProtocolo : System.Web.Services.WebService
    {

        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("situacaoProtocoloWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public situacaoProtocoloWS tissSolicitacaoStatusProtocolo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloWS)
        {
            #region Log

            var logReq = solicitacaoStatusProtocoloWS.ToXmlString();
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            // The fourteen-digit stamp comes first, so log names sort by time, and calls in the
            // same second share a name.
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissSolicitacaoStatusProtocolo.log";

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            // Url is set before the call, and each request gets a fresh client.
            service.Url = url;

            string logResp;
            service.webServiceTiss(logReq, "SOLIC_STATUS_PROTOCOLO", out logResp);
            var situacaoProtocoloWS = logResp.XmlToObject<situacaoProtocoloWS>();

            #region Log

            // Two line breaks precede the reply XML, separating it from the request text written
            // under the same name.
            WsUtil.LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + situacaoProtocoloWS.ToXmlString());

            #endregion

            return situacaoProtocoloWS;
        }
    }
}
