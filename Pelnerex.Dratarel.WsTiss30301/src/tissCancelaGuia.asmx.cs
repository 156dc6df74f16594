/*
 * Receives a guide-cancellation request over SOAP, logs it as XML, forwards that same XML text to
 * a backend web service client with an operation code, and parses the XML reply into the receipt
 * it returns. The request and the reply are logged under one timestamped file name. Each call
 * builds its own client and keeps no state.
 */
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using Pelnerex.Dratarel.WsUtil;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Configuration;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WsTiss30301
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Xml;
    using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
    using System.Web;
    using Pelnerex.Dratarel.WsUtil;
    using System.Configuration;
    using Pelnerex.Dratarel.Integracao.WebRef.Progress;
    using Fenbetec.Dominio.Extensoes;

    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissCancelaGuia_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    public class tissCancelaGuia : System.Web.Services.WebService
    {

        /// <summary>
        /// Literal use with Bare style puts the cancelaGuiaWS element straight into the SOAP body,
        /// with no wrapper element named after the method.
        /// </summary>
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("reciboCancelaGuiaWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public reciboCancelaGuiaWS tissCancelaGuia_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] cancelaGuiaWS cancelaGuiaWS)
        {
            #region Log

            var logReq = cancelaGuiaWS.ToXmlString();
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            // The stamp runs from year to second in fourteen digits, so two calls within the same
            // second get the same name.
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissCancelaGuia.log";

            LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            service.Url = url;

            string logResp;
            // Every service here calls this one backend method, and only the code string tells
            // them apart. The reply XML comes back in the out parameter.
            service.webServiceTiss(logReq, "CANCELA_GUIA", out logResp);
            var reciboCancelaGuiaWS = logResp.XmlToObject<reciboCancelaGuiaWS>();

            #region Log

            LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + reciboCancelaGuiaWS.ToXmlString());

            #endregion

            return reciboCancelaGuiaWS;
        }
    }
}
