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
    @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30201")]
  [WebServiceBinding(
    Name = "tissSolicitacaoDemonstrativoRetorno_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaodemonstrativoretorno/v30201")]
  [XmlInclude(typeof(ct_contaMedicaResumo))]
  [XmlInclude(typeof(SignatureType))]
  public class tissSolicitacaoDemonstrativoRetorno : WebService {
    /// <summary xml:lang="pt">WebMethod -
    ///tissSolicitacaoDemonstrativoRetorno</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissSolicitacaoDemonstrativoRetorno_Operation</term> <description>
    /// tissSolicitacaoDemonstrativoRetorno</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203307-03.
    ///<para>Operação :solicitacaoDemonstrativoRetornoWS.</para>
    ///<para>O parâmetro solicitacaoDemonstrativoRetornoWS é do tipo
    ///solicitacaoDemonstrativoRetornoWS.</para>
    ///<para>O parâmetro return é do tipo demonstrativoRetornoWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("demonstrativoRetornoWS",
      Namespace= 
  @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public demonstrativoRetornoWS
    tissSolicitacaoDemonstrativoRetorno_Operation(
      [XmlElement(Namespace= 
        @"http://www.ans.gov.br/padroes/tiss/schemas")]
      solicitacaoDemonstrativoRetornoWS solicitacaoDemonstrativoRetornoWS) {
      // This uses the code "SOLIC_DEMONSTRATIVO_RETORNO", which differs in spelling from the
      // operation name. The code has to be written exactly as the backend knows it. The reply type
      // demonstrativoRetornoWS must correspond to what the backend returns for that code.
      demonstrativoRetornoWS resposta =
        WebServiceProgress.Send<demonstrativoRetornoWS>(
          solicitacaoDemonstrativoRetornoWS.ToXmlString(),
          "SOLIC_DEMONSTRATIVO_RETORNO");
      // The statement is returned as received. The XmlInclude of ct_contaMedicaResumo on the class
      // lets that derived type inside the reply be serialized.
      return resposta;
    }
  }
}
