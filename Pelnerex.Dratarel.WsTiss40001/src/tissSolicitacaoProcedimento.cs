namespace Pelnerex.Dratarel.WsTiss40001 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Pelnerex.Dratarel.WsUtil;
    using Fenbetec.Dominio.Extensoes;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tissSolicitacaoProcedimento_Binding", Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v40001")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.ctm_solicitacaoLote))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.SignatureType))]
    [WebService(Namespace="http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v40001")]
    public class tissSolicitacaoProcedimento : System.Web.Services.WebService {

        [WebMethod()]
        [return: System.Xml.Serialization.XmlElementAttribute("autorizacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
        [SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        public Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.autorizacaoProcedimentoWS tissSolicitacaoProcedimento_Operation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")] Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.solicitacaoProcedimentoWS solicitacaoProcedimentoWS) {
            return WebServiceProgress.Send<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001.autorizacaoProcedimentoWS>(
                solicitacaoProcedimentoWS.ToXmlString(),
                "SOLICITACAO_PROCEDIMENTOS"
            );
        }
    }
}
