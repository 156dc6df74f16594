/*
 * Accepts an attachment batch over SOAP and relays it to the backend. The request is serialized
 * once to XML, and that text is both logged and sent with the ENVIO_ANEXO code. The XML string
 * that comes back is deserialized into the receipt protocol returned to the caller. The reply is
 * then logged under the same file name as the request.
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
    /// XmlInclude tells the XML serializer about SignatureType and ct_procedimentoAutorizado, so
    /// their instances can be handled where a base type is declared.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissLoteAnexo_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoAutorizado))]
    public class tissLoteAnexo : System.Web.Services.WebService
    {

        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoAnexoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoAnexoWS tissLoteAnexo_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] loteAnexoWS loteAnexoWS)
        {
            #region Log

            // This string is reused as the payload of the backend call, so the log holds exactly
            // what was sent.
            var logReq = loteAnexoWS.ToXmlString();
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissLoteAnexo.log";

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            service.Url = url;

            string logResp;
            // There is no try block here: a failure in the call or in parsing the reply leaves the
            // method as is, and the reply log is skipped.
            service.webServiceTiss(logReq, "ENVIO_ANEXO", out logResp);
            var protocoloRecebimentoAnexoWS = logResp.XmlToObject<protocoloRecebimentoAnexoWS>();

            #region Log

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + protocoloRecebimentoAnexoWS.ToXmlString());

            #endregion

            return protocoloRecebimentoAnexoWS;
        }
    }
}
