/*
 * Applies OData-style query options to an IQueryable as Dynamic LINQ text. SeparaQueryString
 * decodes a raw query string into name/value pairs. Consulta reads $filter, $orderby, $skip, $top
 * and $inlinecount from those pairs, using FiltroOData to translate the filter and resolve sort
 * paths. Filtering and sorting run before paging, so the unpaged query is still there for the
 * total count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Dynamic.Core;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Consulta OData v3 ($filter, $orderby, $top, $skip, $inlinecount) aplicada a um IQueryable
    /// pelo System.Linq.Dynamic.Core.
    /// </summary>
    public static class ConsultaODataTools
    {
        public static List<KeyValuePair<string, string>> SeparaQueryString(string queryString)
        {
            // For example, ?$top=10&$filter=Nome%20eq%201 gives ($top, 10) and ($filter, Nome eq
            // 1). Empty pieces are dropped, only the first = splits a piece, and a name with no =
            // gets an empty value.
            return (queryString ?? string.Empty).TrimStart('?')
                .Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(parte => parte.Split(new[] { '=' }, 2))
                .Select(par => new KeyValuePair<string, string>(Decodifica(par[0]), par.Length > 1 ? Decodifica(par[1]) : string.Empty))
                .ToList();
        }

        public static ResultOData<T> Consulta<T>(IQueryable<T> consulta, List<KeyValuePair<string, string>> queryStringParts)
        {
            var filtro = Valor(queryStringParts, "$filter");
            if (!string.IsNullOrWhiteSpace(filtro))
            {
                var valores = new List<object>();
                // Arguments are evaluated left to right, so Traduz runs before ToArray copies
                // valores as the expression's parameter values.
                consulta = consulta.Where(new FiltroOData(typeof(T), filtro, valores).Traduz(), valores.ToArray());
            }

            var ordem = Valor(queryStringParts, "$orderby");
            if (!string.IsNullOrWhiteSpace(ordem))
            {
                consulta = consulta.OrderBy(string.Join(", ", ordem.Split(',').Select(item => Ordem(typeof(T), item))));
            }

            var paginada = consulta;
            var skip = Valor(queryStringParts, "$skip");
            if (!string.IsNullOrWhiteSpace(skip))
            {
                paginada = paginada.Skip(int.Parse(skip, CultureInfo.InvariantCulture));
            }

            var top = Valor(queryStringParts, "$top");
            if (!string.IsNullOrWhiteSpace(top))
            {
                paginada = paginada.Take(int.Parse(top, CultureInfo.InvariantCulture));
            }

            var retorno = new ResultOData<T>();
            retorno.d.results = paginada.ToList();
            // Only the exact text allpages counts every filtered row, using a second query on
            // consulta, which was left unpaged; otherwise the count is the page's size.
            retorno.d.__count = Valor(queryStringParts, "$inlinecount") == "allpages" ? consulta.LongCount() : retorno.d.results.Count;
            return retorno;
        }

        private static string Ordem(Type tipo, string item)
        {
            var partes = item.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Accepts Nome, Nome asc or Nome desc; DESC, a third word or an empty item throws.
            if (partes.Length == 0 || partes.Length > 2 || (partes.Length == 2 && partes[1] != "asc" && partes[1] != "desc"))
            {
                throw new FormatException("$orderby inválido: " + item);
            }
            var caminho = FiltroOData.Caminho(tipo, partes[0], out _);
            return partes.Length == 2 && partes[1] == "desc" ? caminho + " descending" : caminho;
        }

        private static string Valor(List<KeyValuePair<string, string>> partes, string chave)
        {
            return partes.FirstOrDefault(p => p.Key == chave).Value;
        }

        private static string Decodifica(string texto)
        {
            // Plus becomes a space before unescaping, so an encoded %2B still gives a literal
            // plus.
            return Uri.UnescapeDataString(texto.Replace('+', ' '));
        }
    }
}
