/*
 * Parses a URL's query string into a NameValueCollection, which allows repeated keys.
 */
using System.Collections.Specialized;

namespace Fenbetec.Dominio.Util
{
    public interface IHttpUtil
    {
        NameValueCollection ParseQueryString(string url);
    }
}
