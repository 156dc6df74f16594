using Pelnerex.Dratarel.WsUtil;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201;
using Fenbetec.Dominio.Extensoes;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Pelnerex.Dratarel.WsTiss30201 {
  /// <summary><para xml:lang="pt">Esse modo permite que o web service descobra como
  /// serializar os objetos derivados personalizados passados como parâmetros ou
  /// valores de retorno.</para></summary>
  [WebService(Namespace= 
      @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30201")]
  [WebServiceBinding(
    Name = "tissSolicitacaoProcedimento_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaoprocedimento/v30201")]
  [XmlInclude(typeof(SignatureType))]
  [XmlInclude(typeof(ctm_solicitacaoLote))]
  public class tissSolicitacaoProcedimento : WebService {
    /// <summary xml:lang="pt">WebMethod - tissSolicitacaoProcedimento</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissSolicitacaoProcedimento_Operation</term> <description>
    /// tissSolicitacaoProcedimento</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203303-03.
    ///<para>Operação :solicitacaoProcedimentoWS.</para>
    ///<para>O parâmetro solicitacaoProcedimentoWS é do tipo solicitacaoProcedimentoWS.</para>
    ///<para>O parâmetro return é do tipo autorizacaoProcedimentoWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("autorizacaoProcedimentoWS",
      Namespace= 
          @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public autorizacaoProcedimentoWS
    tissSolicitacaoProcedimento_Operation(
      [XmlElement(Namespace= 
        @"http://www.ans.gov.br/padroes/tiss/schemas")]
      solicitacaoProcedimentoWS solicitacaoProcedimentoWS) {
      // The procedure request is converted to XML and tagged "SOLICITACAO_PROCEDIMENTOS", plural,
      // while the operation name is singular. The backend must return an authorization reply
      // readable as autorizacaoProcedimentoWS. Keep the ctm_solicitacaoLote include while that
      // type can appear in the request.
      autorizacaoProcedimentoWS resposta =
        WebServiceProgress.Send<autorizacaoProcedimentoWS>(
          solicitacaoProcedimentoWS.ToXmlString(), "SOLICITACAO_PROCEDIMENTOS");
      // The authorization reply is returned as is. Its body element is autorizacaoProcedimentoWS
      // in the schemas namespace, fixed by the return attribute.
      return resposta;
    }
  }
}
