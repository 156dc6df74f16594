/*
 * Handles a solicitacaoDemonstrativoRetornoWS request by passing its XML form to the backend
 * service with the SOLIC_DEMONSTRATIVO_RETORNO code and returning the reply parsed into a
 * demonstrativoRetornoWS. Both the outgoing XML and the parsed reply, written back to XML, go to a
 * log file named from the current time and the service name. A new client is made on every call
 * and pointed at the URL from the urlWSProgress app setting.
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

    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissSolicitacaoDemonstrativoRetorno_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_contaMedicaResumo))]
    public class tissSolicitacaoDemonstrativoRetorno : System.Web.Services.WebService
    {

        /// <summary>
        /// Bare parameter style makes the request element the whole SOAP body. Its namespace is the
        /// TISS schema one, not the service namespace declared on the class.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("demonstrativoRetornoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public demonstrativoRetornoWS tissSolicitacaoDemonstrativoRetorno_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] solicitacaoDemonstrativoRetornoWS solicitacaoDemonstrativoRetornoWS)
        {
            #region Log

            var logReq = solicitacaoDemonstrativoRetornoWS.ToXmlString();
            // MapPath(".") resolves the folder of the current request, and logs is added with
            // backslash separators, so path ends in a separator ready for the file name.
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissSolicitacaoDemonstrativoRetorno.log";

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            service.Url = url;

            string logResp;
            service.webServiceTiss(logReq, "SOLIC_DEMONSTRATIVO_RETORNO", out logResp);
            var demonstrativoRetornoWS = logResp.XmlToObject<demonstrativoRetornoWS>();

            #region Log

            // The reply is logged as re-serialized from the parsed object, not as the raw string
            // the backend returned.
            WsUtil.LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + demonstrativoRetornoWS.ToXmlString());

            #endregion

            return demonstrativoRetornoWS;
        }
    }
}
