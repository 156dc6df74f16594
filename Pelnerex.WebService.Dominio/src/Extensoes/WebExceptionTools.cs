using System.Net;

namespace Pelnerex.WebService.Dominio.Extensoes
{
    public static class WebExceptionTools
    {
        /// <summary>
        /// Verifica se o erro foi de timeOut na requisição
        /// </summary>
        /// <param name="ex"></param>
        public static bool IsTimeOut(this WebException ex)
        {
            // Only the Timeout status counts; every other failure status returns false.
            return ex.Status == WebExceptionStatus.Timeout;
        }
    }
}
