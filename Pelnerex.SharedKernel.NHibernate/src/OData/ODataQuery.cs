using NHibernate.Linq;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.OData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.NHibernate.OData
{
    /// <summary>
    /// Runs an OData query string on an NHibernate IQueryable: $filter (after MetaphoneHelper unless
    /// metaphone=false), $orderby, $skip/$top (none when all), $count; then $select/$expand on the
    /// loaded page. The result is {"@odata.count": n, "value": [...]}, the count only with $count=true.
    /// Navigations are written only when expanded.
    /// </summary>
    public static class ODataQuery
    {
        public static async Task<JsonElement> Execute<T>(IQueryable<T> query, string odata, bool all = false)
        {
            var parts = new ODataParts(odata ?? string.Empty);

            if (!string.IsNullOrWhiteSpace(parts.Filter))
            {
                var filter = parts.Metaphone ? MetaphoneHelper.ParseOData<T>(parts.Filter) : parts.Filter;
                query = query.Where(ODataFilter.Parse<T>(filter));
            }

            long? count = parts.Count ? await query.LongCountAsync() : null;

            query = OrderBy(query, parts.OrderBy);

            if (!all)
            {
                if (int.TryParse(parts.Skip, out var skip) && skip > 0)
                    query = query.Skip(skip);
                if (int.TryParse(parts.Top, out var top))
                    query = query.Take(top);
            }

            var list = await query.ToListAsync();

            var select = Split(parts.Select).Select(s => s.Split('/')[0]).ToList();
            var expand = Split(parts.Expand).ToList();
            var options = TextJsonHelper.GetOptionsDefault();

            using var stream = new MemoryStream();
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
            return document.RootElement.Clone();
        }

        private static IQueryable<T> OrderBy<T>(IQueryable<T> query, string orderBy)
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            var first = true;
            var items = Split(orderBy).ToList();
            // stable pages: by Id when no order is asked
            if (items.Count == 0 && typeof(T).GetProperty("Id") != null)
                items.Add("Id");
            foreach (var item in items)
            {
                var words = item.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var member = ODataFilter.Path(parameter, words[0]);
                var descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                var method = (first ? "OrderBy" : "ThenBy") + (descending ? "Descending" : "");
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, new[] { typeof(T), member.Type },
                    query.Expression, Expression.Quote(Expression.Lambda(member, parameter))));
                first = false;
            }
            return query;
        }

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
                if (select.Count > 0 && !select.Any(s => s == "*" || s.Equals(property.Name, StringComparison.OrdinalIgnoreCase)))
                    continue;
                writer.WritePropertyName(name);
                JsonSerializer.Serialize(writer, property.GetValue(entity), property.PropertyType, options);
            }
            writer.WriteEndObject();
        }

        private static bool IsEntityList(Type type) =>
            type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type)
            && typeof(EntityBase).IsAssignableFrom(type.GetGenericArguments()[0]);
    }
}
