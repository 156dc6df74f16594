/*
 * Extension test reporting whether a web request failed by timing out.
 */
using System.Net;

namespace Pelnerex.SharedKernel.WebService.Extensions
{
	public static class WebExceptionTools
	{
		public static bool IsTimeOut(this WebException ex)
		{
			return ex.Status == WebExceptionStatus.Timeout;
		}
	}
}
