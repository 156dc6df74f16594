// Stand-in for Microsoft.AspNet.WebApi.OData (System.Web.Http.OData.Query, not served): the
// query options of a request as their raw "$" texts; actions take them as a parameter, bound
// from the request by ODataQueryParameterBinding.
using System.Linq;
using System.Net.Http;

namespace System.Web.Http.OData.Query
{
    [ODataQueryParameterBinding]
    public class ODataQueryOptions
    {
        /// <summary>
        /// Takes only the request; the library's constructor also takes an ODataQueryContext and
        /// parses each option into typed query options, while here only the raw texts are kept.
        /// </summary>
        public ODataQueryOptions(HttpRequestMessage request)
        {
            Request = request;
            var valores = request.GetQueryNameValuePairs().ToList();
            string Valor(string nome) => valores.Where(v => v.Key == nome).Select(v => v.Value).LastOrDefault();
            RawValues = new ODataRawQueryOptions
            {
                Filter = Valor("$filter"),
                OrderBy = Valor("$orderby"),
                Top = Valor("$top"),
                Skip = Valor("$skip"),
                InlineCount = Valor("$inlinecount"),
                Select = Valor("$select"),
                Expand = Valor("$expand"),
                Format = Valor("$format"),
                SkipToken = Valor("$skiptoken")
            };
        }

        public HttpRequestMessage Request { get; }

        public ODataRawQueryOptions RawValues { get; }
    }

    [ODataQueryParameterBinding]
    public class ODataQueryOptions<TEntity> : ODataQueryOptions
    {
        public ODataQueryOptions(HttpRequestMessage request) : base(request)
        {
        }
    }

    public class ODataRawQueryOptions
    {
        public string Filter { get; set; }
        public string OrderBy { get; set; }
        public string Top { get; set; }
        public string Skip { get; set; }
        public string InlineCount { get; set; }
        public string Select { get; set; }
        public string Expand { get; set; }
        public string Format { get; set; }
        public string SkipToken { get; set; }
    }
}
