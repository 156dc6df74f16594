/*
 * Adds a WebException extension that reports whether the request failed by timing out.
 */
using System.Net;

namespace Pelnerex.WebService.Domain.Extensions
{
    public static class WebExceptionTools
    {
        public static bool IsTimeOut(this WebException ex)
        {
            return ex.Status == WebExceptionStatus.Timeout;
        }
    }
}
