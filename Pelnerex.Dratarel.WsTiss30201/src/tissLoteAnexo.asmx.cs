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
    @"http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30201")]
  [WebServiceBinding(
    Name = "tissLoteAnexo_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tissloteanexo/v30201")]
  [XmlInclude(typeof(ct_procedimentoAutorizado))]
  [XmlInclude(typeof(SignatureType))]
  public class tissLoteAnexo : WebService {
    /// <summary xml:lang="pt">WebMethod - tissLoteAnexo</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissLoteAnexo_Operation</term> <description>tissLoteAnexo</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203309-03.
    ///<para>Operação :loteAnexoWS.</para>
    ///<para>O parâmetro loteAnexoWS é do tipo loteAnexoWS.</para>
    ///<para>O parâmetro return é do tipo protocoloRecebimentoAnexoWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("protocoloRecebimentoAnexoWS",
      Namespace= 
  @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public protocoloRecebimentoAnexoWS
    tissLoteAnexo_Operation([XmlElement(Namespace= 
          @"http://www.ans.gov.br/padroes/tiss/schemas")]
      loteAnexoWS loteAnexoWS) {
      // The attachment batch goes out as XML text under the code "ENVIO_ANEXO". The backend picks
      // its handling and reply shape from that code, so it must match protocoloRecebimentoAnexoWS.
      // Reusing another endpoint's code would bring back a reply of a different type.
      protocoloRecebimentoAnexoWS resposta =
        WebServiceProgress.Send<protocoloRecebimentoAnexoWS>(
          loteAnexoWS.ToXmlString(), "ENVIO_ANEXO");
      // The receipt protocol is passed straight back. Because the style is Bare, the XmlElement on
      // the return decides the body element the caller sees.
      return resposta;
    }
  }
}
