using System.Web.Services.Protocols;

namespace Pelnerex.WebService.Dominio.Extensoes
{
    public static class SoapExceptionTools
    {
        /// <summary>
        /// Formata a mensagem de erro do SoapException responsável por pegar uma mensagem de erro em format XML
        /// </summary>
        /// <param name="ex"></param>
        public static string GetMessageComplete(this SoapException ex)
        {
            // When Detail is null the result still ends with " | ", with nothing after it.
            return ex.Message + " | " + ex.Detail?.InnerXml;
        }
    }
}
