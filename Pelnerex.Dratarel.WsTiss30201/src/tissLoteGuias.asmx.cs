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
    @"http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30201")]
  [WebServiceBinding(
    Name = "tissLoteGuias_Binding", 
    Namespace = @"http://www.ans.gov.br/tiss/ws/tipos/tissloteguias/v30201")]
  [XmlInclude(typeof(ct_procedimentoExecutadoOdonto))]
  [XmlInclude(typeof(ct_procedimentoExecutado))]
  [XmlInclude(typeof(SignatureType))]
  public class tissLoteGuias : WebService {
    /// <summary xml:lang="pt">WebMethod - tissLoteGuias</summary>
    /// <list type="table">
    /// <listheader>
    /// <term>SOAP Action</term> <description>operationName</description>
    /// </listheader>
    /// <item>
    /// <term>tissLoteGuias_Operation</term> <description>tissLoteGuias</description>
    /// </item>
    /// </list>
    ///<summary xml:lang="pt">
    ///No. da sub-rotina a esse WebMethod: N203305-03.
    ///<para>Operação :loteGuiasWS.</para>
    ///<para>O parâmetro loteGuiasWS é do tipo loteGuiasWS.</para>
    ///<para>O parâmetro return é do tipo protocoloRecebimentoWS.</para>
    ///</summary>
    [WebMethod]
    [return: XmlElement("protocoloRecebimentoWS",
      Namespace= 
      @"http://www.ans.gov.br/padroes/tiss/schemas")]
    [SoapDocumentMethod("",
      Use = System.Web.Services.Description.SoapBindingUse.Literal,
      ParameterStyle = SoapParameterStyle.Bare)]
    public protocoloRecebimentoWS
    tissLoteGuias_Operation([XmlElement(Namespace= 
        @"http://www.ans.gov.br/padroes/tiss/schemas")]
      loteGuiasWS loteGuiasWS) {
      // "ENVIO_LOTE_GUIAS" routes the claim batch in the backend, and the reply is read as
      // protocoloRecebimentoWS. The XmlInclude entries on the class let derived procedure types
      // inside the batch be recognized, so they must stay while those types can appear.
      protocoloRecebimentoWS resposta =
        WebServiceProgress.Send<protocoloRecebimentoWS>(
          loteGuiasWS.ToXmlString(), "ENVIO_LOTE_GUIAS");
      // The backend's receipt goes back unchanged. This layer adds no status, error mapping or
      // retry, so any failure in Send reaches the SOAP caller directly.
      return resposta;
    }
  }
}
