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
    @"http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30201")]
  [WebServiceBinding(
    Name = "tissCancelaGuia_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tisscancelaguia/v30201")]
  [XmlInclude(typeof(SignatureType))]
  public class tissCancelaGuia : WebService {
    /// <summary xml:lang="pt">WebMethod - cancelaGuia</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissCancelaGuia_Operation</term> <description>cancelaGuia</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203313-03.
    ///<para>Operação :cancelaGuiaWS.</para>
    ///<para>O parâmetro cancelaGuiaWS é do tipo cancelaGuiaWS.</para>
    ///<para>O parâmetro return é do tipo reciboCancelaGuiaWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("reciboCancelaGuiaWS",
      Namespace= 
      @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public reciboCancelaGuiaWS
    tissCancelaGuia_Operation([XmlElement(Namespace= 
        @"http://www.ans.gov.br/padroes/tiss/schemas")]
      cancelaGuiaWS cancelaGuiaWS) {
      // The parameter is sent as XML text, not as the typed object, so the backend sees only what
      // ToXmlString writes. "CANCELA_GUIA" is the only thing that tells the shared backend this is
      // a cancellation, so it must stay paired with cancelaGuiaWS and reciboCancelaGuiaWS.
      reciboCancelaGuiaWS resposta =
        WebServiceProgress.Send<reciboCancelaGuiaWS>(
          cancelaGuiaWS.ToXmlString(), "CANCELA_GUIA");
      // The reply is returned unchanged, with no check or mapping here. Its element name and
      // namespace on the wire come from the return attribute, not from this method.
      return resposta;
    }
  }
}
