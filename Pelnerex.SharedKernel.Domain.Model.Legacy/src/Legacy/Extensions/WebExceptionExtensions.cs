/*
 * Reports whether a WebException ended because its request timed out.
 */
using System.Net;

namespace Pelnerex.SharedKernel.Domain.Model.Legacy.Extensions
{
    public static class WebExceptionExtensions
    {
        public static bool IsTimeOut(this WebException ex)
        {
            return ex.Status == WebExceptionStatus.Timeout;
        }
    }
}
