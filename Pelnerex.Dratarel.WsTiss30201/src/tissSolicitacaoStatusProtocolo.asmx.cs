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
    @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30201")]
  [WebServiceBinding(
    Name = "tissSolicitacaoStatusProtocolo_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tisssolicitacaostatusprotocolo/v30201")]
  [XmlInclude(typeof(ct_procedimentoAutorizado))]
  [XmlInclude(typeof(ct_procedimentoExecutadoOdonto))]
  [XmlInclude(typeof(ct_procedimentoExecutado))]
  [XmlInclude(typeof(SignatureType))]
  public class tissSolicitacaoStatusProtocolo : WebService {
    /// <summary xml:lang="pt">WebMethod - tissSolicitacaoStatusProtocolo</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissSolicitacaoStatusProtocolo_Operation</term> <description>
    /// tissSolicitacaoStatusProtocolo</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203315-03.
    ///<para>Operação :solicitacaoStatusProtocoloWS.</para>
    ///<para>O parâmetro solicitacaoStatusProtocoloWS é do tipo
    ///solicitacaoStatusProtocoloWS.</para>
    ///<para>O parâmetro return é do tipo situacaoProtocoloWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("situacaoProtocoloWS",
      Namespace= 
  @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public situacaoProtocoloWS
    tissSolicitacaoStatusProtocolo_Operation(
      [XmlElement(Namespace= 
        @"http://www.ans.gov.br/padroes/tiss/schemas")]
      solicitacaoStatusProtocoloWS solicitacaoStatusProtocoloWS) {
      // "SOLIC_STATUS_PROTOCOLO" selects protocol status in the backend. The reply can carry
      // authorized, executed and dental executed procedures. That is why the class lists three
      // procedure types in XmlInclude, and removing one would break serialization of replies
      // containing it.
      situacaoProtocoloWS resposta =
        WebServiceProgress.Send<situacaoProtocoloWS>(
          solicitacaoStatusProtocoloWS.ToXmlString(),
          "SOLIC_STATUS_PROTOCOLO");
      // The protocol status is returned directly. Its element situacaoProtocoloWS and its
      // namespace are set by the return attribute, so renaming this method does not change the
      // wire format.
      return resposta;
    }
  }
}
