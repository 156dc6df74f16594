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
    @"http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30201")]
  [WebServiceBinding(
    Name = "tissVerificaElegibilidade_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tissverificaelegibilidade/v30201")]
  [XmlInclude(typeof(SignatureType))]
  public class tissVerificaElegibilidade : WebService {
    /// <summary xml:lang="pt">WebMethod - tissVerificaElegibilidade</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissVerificaElegibilidade_Operation</term> <description>
    /// tissVerificaElegibilidade</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203311-03.
    ///<para>Operação :pedidoElegibilidadeWS.</para>
    ///<para>O parâmetro pedidoElegibilidadeWS é do tipo pedidoElegibilidadeWS.</para>
    ///<para>O parâmetro return é do tipo respostaElegibilidadeWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("respostaElegibilidadeWS",
      Namespace= 
      @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public respostaElegibilidadeWS
    tissVerificaElegibilidade_Operation([XmlElement(Namespace= 
              @"http://www.ans.gov.br/padroes/tiss/schemas")]
      pedidoElegibilidadeWS pedidoElegibilidadeWS) {
      // The eligibility request is sent as XML with the code "VERIFICA_ELEGIBILIDADE". The reply
      // is read as respostaElegibilidadeWS, so the code and the generic type must change together.
      respostaElegibilidadeWS resposta =
        WebServiceProgress.Send<respostaElegibilidadeWS>(
          pedidoElegibilidadeWS.ToXmlString(), "VERIFICA_ELEGIBILIDADE");
      // The eligibility answer is returned unchanged. With Bare style, respostaElegibilidadeWS is
      // the whole SOAP body, named and namespaced by the return attribute.
      return resposta;
    }
  }
}
