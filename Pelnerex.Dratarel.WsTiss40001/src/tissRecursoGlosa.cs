namespace Pelnerex.Dratarel.WsTiss40001 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Pelnerex.Dratarel.WsUtil;
    using Fenbetec.Dominio.Extensoes;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissRecursoGlosa_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissrecursoglosa/v40001")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.SignatureType))]
    [WebService(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tissrecursoglosa/v40001")]
    public class tissRecursoGlosa : System.Web.Services.WebService {

        [WebMethod()]
        [return: System.Xml.Serialization.XmlElementAttribute("protocoloRecebimentoRecursoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.protocoloRecebimentoRecursoWS tissRecursoGlosa_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.loteRecursoGlosaWS loteRecursoGlosaWS) {
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.protocoloRecebimentoRecursoWS>(
                loteRecursoGlosaWS.ToXmlString(),
                "RECURSO_GLOSA"
            );
        }
    }
}
