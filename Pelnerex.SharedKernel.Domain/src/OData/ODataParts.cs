using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Pelnerex.SharedKernel.Domain.OData
{
    /// <summary>
    /// Splits an OData-style query string into its options and rebuilds it with fixed defaults.
    /// Metaphone is a custom non-$ option.
    /// </summary>
    public class ODataParts
    {
        public const string CountPrefix = "$count=";
        public const string FilterPrefix = "$filter=";
        public const string OrderByPrefix = "$orderby=";
        public const string TopPrefix = "$top=";
        public const string SkipPrefix = "$skip=";
        public const string SelectPrefix = "$select=";
        public const string ExpandPrefix = "$expand=";
        public const string MetaphonePrefix = "metaphone=";

        public bool Count { get; set; }
        public string Filter { get; set; }
        public string OrderBy { get; set; }
        public string Top { get; set; }
        public string Skip { get; set; }
        public string Select { get; set; }
        public string Expand { get; set; }
        public bool Metaphone { get; set; }

        public ODataParts(string odata)
        {
            // The string is split on "&" first and each part is decoded afterwards, so an encoded
            // "%26" inside a filter value stays part of that value.

            // A single leading "?" is stripped so that the first option matches its prefix. A null
            // input reaches GetParts and throws there.
            if (!string.IsNullOrEmpty(odata) && odata.Substring(0, 1) == "?")
                odata = odata.Remove(0, 1);

            var parts = GetParts(odata).Select(x => HttpUtility.UrlDecode(x, System.Text.Encoding.UTF8)).ToArray();

            // Only the exact lowercase "true" turns Count on; "True" or "1" leave it off.
            Count = GetPartValue(CountPrefix, parts) == "true";
            Filter = GetPartValue(FilterPrefix, parts);
            OrderBy = GetPartValue(OrderByPrefix, parts);
            // When no $top option is present, the page size defaults to "100". An explicit "$top="
            // with nothing after it yields an empty string, not "100".
            Top = GetPartValue(TopPrefix, parts) ?? "100";
            Skip = GetPartValue(SkipPrefix, parts);
            Select = GetPartValue(SelectPrefix, parts);
            Expand = GetPartValue(ExpandPrefix, parts);
            // Metaphone is on unless the value is exactly "false", so an absent option means on.
            Metaphone = GetPartValue(MetaphonePrefix, parts) != "false";
        }

        public string[] GetParts(string odata)
        {
            return odata.Split("&".ToCharArray());
        }

        public string GetPartValue(string prefix, string[] parts)
        {
            var part = GetPart(prefix, parts);

            return part?.Substring(prefix.Length);
        }

        public string GetPart(string prefix, string[] parts)
        {
            // Uses the first matching part, so duplicates after it are ignored. StartsWith is
            // culture-sensitive and case-sensitive.
            return parts.FirstOrDefault(x => x.StartsWith(prefix));
        }

        /// <summary>
        /// The output always starts with "?$count=true" or "?$count=false". Metaphone is never
        /// written back, so a round trip drops "metaphone=false". The filter goes out URL-encoded,
        /// so an "&amp;" inside it survives the next parse; for example, Filter "a eq 1" with Top
        /// "100" gives "?$count=false&amp;$top=100&amp;$filter=a+eq+1".
        /// </summary>
        public string ToQueryString()
        {
            var p = "?";

            if (Count)
                p += "$count=true";
            else
                p += "$count=false";

            if (!string.IsNullOrWhiteSpace(OrderBy))
                p += $"&$orderby={OrderBy}";

            if (!string.IsNullOrWhiteSpace(Select))
                p += $"&$select={Select}";

            if (!string.IsNullOrWhiteSpace(Expand))
                p += $"&$expand={Expand}";

            if (!string.IsNullOrWhiteSpace(Top))
                p += $"&$top={Top}";

            if (!string.IsNullOrWhiteSpace(Skip))
                p += $"&$skip={Skip}";

            if (!string.IsNullOrWhiteSpace(Filter))
                p += $"&$filter={HttpUtility.UrlEncode(Filter, System.Text.Encoding.UTF8)}";

            return p;
        }
    }
}
