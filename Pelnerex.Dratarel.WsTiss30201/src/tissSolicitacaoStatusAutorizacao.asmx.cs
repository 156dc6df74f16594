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
    @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30201")]
  [WebServiceBinding(
    Name = "tissSolicitacaoStatusAutorizacao_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusautorizacao/v30201")]
  [XmlInclude(typeof(SignatureType))]
  public class tissSolicitacaoStatusAutorizacao : WebService {
    /// <summary xml:lang="pt">WebMethod -
    ///tissSolicitacaoStatusAutorizacao</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissSolicitacaoStatusAutorizacao_Operation</term> <description>
    /// tissSolicitacaoStatusAutorizacao</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203317-03.
    ///<para>Operação :solicitacaoStatusAutorizacaoWS.</para>
    ///<para>O parâmetro solicitacaoStatusAutorizacaoWS é do tipo
    ///solicitacaoStatusAutorizacaoWS.</para>
    ///<para>O parâmetro return é do tipo situacaoAutorizacaoWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("situacaoAutorizacaoWS",
      Namespace= 
  @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public situacaoAutorizacaoWS
    tissSolicitacaoStatusAutorizacao_Operation(
      [XmlElement(Namespace= 
        @"http://www.ans.gov.br/padroes/tiss/schemas")]
      solicitacaoStatusAutorizacaoWS solicitacaoStatusAutorizacaoWS) {
      // The status query goes out under "SOLICITA_STATUS_AUTORIZACAO", whose prefix differs from
      // "SOLIC_STATUS_PROTOCOLO" used by the protocol status endpoint. Each code must be kept
      // exactly as written. The reply is read as situacaoAutorizacaoWS, so code and type change
      // together.
      situacaoAutorizacaoWS resposta =
        WebServiceProgress.Send<situacaoAutorizacaoWS>(
          solicitacaoStatusAutorizacaoWS.ToXmlString(),
          "SOLICITA_STATUS_AUTORIZACAO");
      // The authorization status is handed back without inspection. This class includes only
      // SignatureType, so no derived types beyond that are declared for serialization here.
      return resposta;
    }
  }
}
