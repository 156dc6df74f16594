/*
 * Runs an OData query string against an IQueryable and returns a JsonElement. ODataParts splits
 * the string, and $filter is rewritten through MetaphoneHelper when asked. ODataQueryOptions,
 * built over a per-type EDM model cached in Models, applies $filter, $orderby, $count and paging.
 * The page is loaded with NHibernate's ToListAsync, then WriteEntity writes each item by
 * reflection, applying $select and $expand itself. Output goes to a memory stream and is parsed
 * back into a detached element.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.OData.Extensions;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OData.Edm;
using Microsoft.OData.ModelBuilder;
using Microsoft.OData.UriParser;
using NHibernate.Linq;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.OData;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.NHibernate.OData
{
    /// <summary>
    /// Runs an OData query string on an NHibernate IQueryable: $filter (after MetaphoneHelper unless
    /// metaphone=false), $orderby, $skip/$top (none when all), $count through Microsoft.AspNetCore.OData's
    /// ODataQueryOptions; then $select/$expand on the loaded page. The result is
    /// {"@odata.count": n, "value": [...]}, the count only with $count=true. Navigations are written
    /// only when expanded.
    /// </summary>
    public static class ODataQuery
    {
        /// <summary>
        /// One model and service provider per entity type, built on first use and shared across
        /// threads.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, (IEdmModel Model, IServiceProvider Services)> Models = new();

        public static async Task<JsonElement> Execute<T>(IQueryable<T> query, string odata, bool all = false)
        {
            var parts = new ODataParts(odata ?? string.Empty);
            var filter = parts.Metaphone && !string.IsNullOrWhiteSpace(parts.Filter) ? MetaphoneHelper.ParseOData<T>(parts.Filter) : parts.Filter;

            // $filter, $count, $orderby, $skip/$top by the package's ODataQueryOptions on the NHibernate IQueryable
            var (model, services) = Models.GetOrAdd(typeof(T), type => Build(type));
            // Blank values are dropped below, so an absent $count or empty $orderby never reaches
            // the query string.
            var queryString = new Dictionary<string, string> { ["$filter"] = filter, ["$orderby"] = parts.OrderBy, ["$count"] = parts.Count ? "true" : null };
            // With all set, $skip and $top are never added, so every matching row loads.
            if (!all)
            {
                queryString["$skip"] = parts.Skip;
                queryString["$top"] = parts.Top;
            }
            // ODataQueryOptions reads an HTTP request, so a throwaway context carries the query
            // string and the route services.
            var httpContext = new DefaultHttpContext();
            httpContext.Request.QueryString = QueryString.Create(queryString.Where(q => !string.IsNullOrWhiteSpace(q.Value)));
            httpContext.ODataFeature().Services = services;
            var queryOptions = new ODataQueryOptions<T>(new ODataQueryContext(model, typeof(T), null), httpContext.Request);
            // With null propagation off, member access stays plain, which NHibernate's LINQ
            // provider can translate.
            var settings = new ODataQuerySettings { HandleNullPropagation = HandleNullPropagationOption.False };
            query = (IQueryable<T>)queryOptions.ApplyTo(query, settings);
            var count = parts.Count ? httpContext.ODataFeature().TotalCount : null;

            var list = await query.ToListAsync();

            // Only the first segment of each $select path is kept, so "a/b" selects a.
            var select = Split(parts.Select).Select(s => s.Split('/')[0]).ToList();
            var expand = Split(parts.Expand).ToList();
            var options = TextJsonHelper.GetOptionsDefault();

            using var stream = new MemoryStream();
            // The writer is disposed, and so flushed, before stream.ToArray reads the bytes.
            using (var writer = new Utf8JsonWriter(stream))
            {
                writer.WriteStartObject();
                if (count.HasValue)
                    writer.WriteNumber("@odata.count", count.Value);
                writer.WritePropertyName("value");
                writer.WriteStartArray();
                foreach (var item in list)
                    WriteEntity(writer, item, select, expand, options);
                writer.WriteEndArray();
                writer.WriteEndObject();
            }
            using var document = JsonDocument.Parse(stream.ToArray());
            // Clone detaches the result from the document that is disposed when the method
            // returns.
            return document.RootElement.Clone();
        }

        /// <summary>
        /// The EDM of a mapped type (camelCase names, as the callers write them) and the services the
        /// query options read: names matched case-insensitively, enum members as plain strings.
        /// </summary>
        private static (IEdmModel, IServiceProvider) Build(Type type)
        {
            var builder = new ODataConventionModelBuilder();
            builder.EnableLowerCamelCase();
            builder.AddEntityType(type);
            var model = builder.GetEdmModel();
            var options = new ODataOptions().AddRouteComponents("", model,
                services => services.AddSingleton<ODataUriResolver>(new StringAsEnumResolver { EnableCaseInsensitive = true }));
            return (model, options.GetRouteServices(""));
        }

        /// <summary>
        /// Items are trimmed and empty ones dropped; null or blank input yields nothing.
        /// </summary>
        private static IEnumerable<string> Split(string list) =>
            string.IsNullOrWhiteSpace(list) ? Enumerable.Empty<string>()
                : list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);

        /// <summary>
        /// Properties with a public getter and setter, not JsonIgnore; entities and entity lists only
        /// when expand names them (a/b expands b below a).
        /// </summary>
        private static void WriteEntity(Utf8JsonWriter writer, object entity, IList<string> select, IList<string> expand, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            foreach (var property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetGetMethod() == null || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0
                    || property.IsDefined(typeof(JsonIgnoreAttribute)))
                    continue;
                var name = JsonNamingPolicy.CamelCase.ConvertName(property.Name);
                var navigation = typeof(EntityBase).IsAssignableFrom(property.PropertyType) || IsEntityList(property.PropertyType);
                if (navigation)
                {
                    var path = expand.FirstOrDefault(e => e.Split('/')[0].Equals(property.Name, StringComparison.OrdinalIgnoreCase));
                    if (path == null) continue;
                    // Text after the first slash becomes the child's expand list. For example,
                    // "itens/produto" expands itens and passes "produto" down.
                    var below = expand.Where(e => e.Split('/')[0].Equals(property.Name, StringComparison.OrdinalIgnoreCase) && e.Contains('/'))
                        .Select(e => e.Substring(e.IndexOf('/') + 1)).ToList();
                    var value = property.GetValue(entity);
                    writer.WritePropertyName(name);
                    if (value == null)
                        writer.WriteNullValue();
                    else if (value is IEnumerable children)
                    {
                        writer.WriteStartArray();
                        foreach (var child in children)
                            WriteEntity(writer, child, new List<string>(), below, options);
                        writer.WriteEndArray();
                    }
                    else
                        WriteEntity(writer, value, new List<string>(), below, options);
                    continue;
                }
                // With an empty select or "*", every scalar is written; otherwise names match
                // ignoring case.
                if (select.Count > 0 && !select.Any(s => s == "*" || s.Equals(property.Name, StringComparison.OrdinalIgnoreCase)))
                    continue;
                writer.WritePropertyName(name);
                // Scalars are serialized with TextJsonHelper's default options and the declared
                // property type.
                JsonSerializer.Serialize(writer, property.GetValue(entity), property.PropertyType, options);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Any generic enumerable counts when its first type argument is an entity, unlike
        /// ConventionMapping's IList-only test.
        /// </summary>
        private static bool IsEntityList(Type type) =>
            type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type)
            && typeof(EntityBase).IsAssignableFrom(type.GetGenericArguments()[0]);
    }
}
