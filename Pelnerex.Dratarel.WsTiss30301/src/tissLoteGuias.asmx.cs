/*
 * Relays a batch of guides from a SOAP caller to the backend service and returns the receipt
 * protocol it answers with. The request XML is logged and sent with the ENVIO_LOTE_GUIAS code,
 * then the reply XML is parsed into the typed response and logged after the request. Failures from
 * the backend call onward are rethrown with a fixed prefix.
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
    /// The two procedure types are registered with the serializer so that derived instances can
    /// appear where their base type is declared.
    /// </summary>
    [System.Web.Services.WebServiceAttribute(Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30301")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "tissLoteGuias_Binding", Namespace = "http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30301")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_procedimentoExecutadoOdonto))]
    public class tissLoteGuias : System.Web.Services.WebService
    {
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoWS", Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
        public protocoloRecebimentoWS tissLoteGuias_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")] loteGuiasWS loteGuiasWS)
        {
            #region Log

            var logReq = loteGuiasWS.ToXmlString();
            string path = HttpContext.Current.Server.MapPath(".") + "\\logs\\";
            String nomeArq = DateTime.Now.ToString("yyyyMMddHHmmss") + "tissLoteGuias.log";

            WsUtil.LogWs.GeraLogWebService(path, nomeArq, logReq);

            #endregion

            String url = ConfigurationManager.AppSettings["urlWSProgress"];

            webServiceTissService service = new webServiceTissService();
            service.Url = url;

            // The try starts after the request log and the configuration read, so failures in
            // those steps leave unwrapped; the call, the parsing, the reply log and the return are
            // covered.
            try
            {
                string logResp;
                service.webServiceTiss(logReq, "ENVIO_LOTE_GUIAS", out logResp);
                var protocoloRecebimentoWS = logResp.XmlToObject<protocoloRecebimentoWS>();

                #region Log

                WsUtil.LogWs.GeraLogWebService(path, nomeArq, Environment.NewLine + Environment.NewLine + protocoloRecebimentoWS.ToXmlString());

                #endregion

                return protocoloRecebimentoWS;
            }
            catch (Exception ex)
            {
                // Only the message text is carried over, after a fixed prefix. The new exception
                // has no inner exception, so the original type and stack are not passed on.
                throw new Exception("Exception Call Web Service Progress: " + ex.Message.ToString());
            }
        }
    }
}
