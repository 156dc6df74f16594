/*
 * Declares an ASMX SOAP service class under the shared schema namespace with no web methods of its
 * own, so any operations it offers are inherited from AnWebService.
 */
namespace Pelnerex.Dratarel.WebService
{
    using Pelnerex.WebService.Dominio;
    using Fenbetec.Dominio.Extensoes;
    using Pelnerex.Dratarel.Integracao.WebRef.Progress;
    using System.ComponentModel;
    using System.Web.Services;

    [WebService(Namespace = "http://sistemas.example/integracao/schemas")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebServiceOperadora : AnWebService
    {
    }
}
