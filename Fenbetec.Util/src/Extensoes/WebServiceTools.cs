/*
 * Extension helpers for preparing HTTP calls. One adds headers to an HttpWebRequest and returns it
 * for chaining. The others build query strings from an existing Uri, from an object's public
 * properties, or from a string dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;

namespace Fenbetec.Util.Extensoes
{
    public static class WebServiceTools
    {
        public static HttpWebRequest SetHeaders(this HttpWebRequest source, WebHeaderCollection headers = null)
        {
            // A null collection leaves the request unchanged.
            if (headers == null)
            {
                return source;
            }

            source.Headers.Add(headers);
            return source;
        }

        public static System.Uri AdicionarParametro(this Uri uri, string name, string value)
        {
            UriBuilder uriBuilder = new UriBuilder(uri);
            // The existing query is parsed so the new pair is appended to it; adding a name
            // already present keeps both values.
            var queryString = HttpUtility.ParseQueryString(uri.Query);
            queryString.Add(name, value);
            uriBuilder.Query = queryString.ToString();
            return uriBuilder.Uri;
        }

        public static string ObjectToQueryString(this object obj)
        {
            // Properties whose value is null are left out, and only values are URL-encoded; { Nome
            // = "a b", Id = 3 } gives "Nome=a+b&Id=3". Reflection does not guarantee the property
            // order.
            var properties = from p in obj.GetType().GetProperties()
                             where p.GetValue(obj, null) != null
                             select p.Name + "=" + HttpUtility.UrlEncode(p.GetValue(obj, null).ToString());

            return String.Join("&", properties.ToArray());
        }

        public static string DictionaryToQueryString(this IDictionary<string, string> obj)
        {
            // Keys and values are joined as given, with no URL encoding.
            List<string> items = obj.Select(item => item.Key + "=" + item.Value).ToList();
            return String.Join("&", items);
        }
    }
}
