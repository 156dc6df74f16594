using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.OData.Query;

namespace Fenbetec.Api.Util
{
    public static class ODataParse
    {
        /// <summary>
        /// The request's "$" query options ($filter, $orderby, $top, $skip, $inlinecount, ...) in
        /// the order sent; other query parameters are left out.
        /// </summary>
        public static List<KeyValuePair<string, string>> RetonaQueryStringParts(ODataQueryOptions queryOptions)
        {
            return queryOptions.Request.GetQueryNameValuePairs().Where(x => x.Key.StartsWith("$")).ToList();
        }
    }
}
