/*
 * Handles an eligibility request (pedidoElegibilidadeWS) by forwarding its XML to the backend
 * service with the VERIFICA_ELEGIBILIDADE code and returning the reply parsed into
 * respostaElegibilidadeWS. The request and reply XML are logged under a file name built from the
 * time and the service name.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Configuration;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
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

    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissVerificaElegibilidade_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    public class tissVerificaElegibilidade : System.Web.Services.WebService
    {

        /// <summary>
        /// With Bare, literal SOAP, the incoming body element is bound straight to
        /// pedidoElegibilidadeWS, and the reply goes out as the respostaElegibilidadeWS element.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaElegibilidadeWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public respostaElegibilidadeWS tissVerificaElegibilidade_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] pedidoElegibilidadeWS pedidoElegibilidadeWS)
        {
            #region Log

            var logReq = pedidoElegibilidadeWS.ToXmlString();
            // The folder is the current request's mapped directory plus logs. It depends on
            // HttpContext.Current, so this method needs a current HTTP request.
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissVerificaElegibilidade.log";

            LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            service.Url = url;

            string logResp;
            // The backend returns its reply as XML text in logResp rather than as a typed object.
            // A failure here is not caught, so the reply log is skipped.
            service.webServiceTiss(logReq, "VERIFICA_ELEGIBILIDADE", out logResp);
            var respostaElegibilidadeWS = logResp.XmlToObject<respostaElegibilidadeWS>();

            #region Log

            LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + respostaElegibilidadeWS.ToXmlString());

            #endregion

            return respostaElegibilidadeWS;
        }
    }
}
