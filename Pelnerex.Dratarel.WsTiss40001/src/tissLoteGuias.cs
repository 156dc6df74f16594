namespace Pelnerex.Dratarel.WsTiss40001 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Pelnerex.Dratarel.WsUtil;
    using Fenbetec.Dominio.Extensoes;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissLoteGuias_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v40001")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.ct_procedimentoExecutado))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.ct_procedimentoExecutadoOdonto))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.SignatureType))]
    [WebService(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v40001")]
    public class tissLoteGuias : System.Web.Services.WebService {

        [WebMethod()]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.protocoloRecebimentoWS tissLoteGuias_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.loteGuiasWS loteGuiasWS) {
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.protocoloRecebimentoWS>(
                loteGuiasWS.ToXmlString(),
                "ENVIO_LOTE_GUIAS"
            );
        }
    }
}
