/*
 * These extension methods build OData $filter conditions and merge them into query parameter
 * collections, either a case-insensitive dictionary taken from the request or a list of key-value
 * pairs. The AddOrAppendFilter overloads join the new condition to an existing $filter with "and"
 * or "or". The AddFilter overloads replace the existing filter. Each method changes the collection
 * passed in and returns that same collection, so calls can be chained.
 */
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Dominio.ObjetosValor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Fenbetec.Api.Tools
{
    public static class ProxyTools
    {
        public static Dictionary<string, string> GetParams(this HttpRequestMessage obj)
        {
            // Keys are compared case-insensitively, so "$Filter" in the request is found by the
            // "$filter" lookups below. Two query keys that differ only in case make ToDictionary
            // throw ArgumentException.
            return obj.GetQueryNameValuePairs().ToDictionary(kv => kv.Key, kv => kv.Value, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The value is quoted as a string, for example ("Nome", "Ana") gives "(Nome eq 'Ana')".
        /// With ExisteNoArray the caller supplies the lambda in parentheses, for example "(x: x eq
        /// 1)" gives "(Tags/any(x: x eq 1))". Any other comparison type is written as eq.
        /// </summary>
        public static Dictionary<string, string> AddOrAppendFilter(this Dictionary<string, string> obj, string chave, string valor, TipoComparacaoOData tipo = TipoComparacaoOData.Igual, TipoRelacaoFiltroOData tipoRelacao = TipoRelacaoFiltroOData.E)
        {
            var condicao = "(";

            if (tipo == TipoComparacaoOData.ExisteNoArray)
            {
                condicao += chave + "/any" + valor;
            }
            else
            {
                condicao += chave + " eq '" + valor + "'";
            }

            condicao += ")";
            if (obj.Keys.Contains("$filter"))
            {
                if (tipoRelacao == TipoRelacaoFiltroOData.E)
                {
                    // The existing filter text is not wrapped in parentheses, so "A eq 1" becomes
                    // "A eq 1 and (Nome eq 'Ana')", and OData precedence applies across mixed
                    // and/or chains.
                    obj["$filter"] = obj["$filter"] + " and " + condicao;
                }
                else
                {
                    obj["$filter"] = obj["$filter"] + " or " + condicao;
                }
            }
            else
            {
                obj.Add("$filter", condicao);
            }
            return obj;
        }

        /// <summary>
        /// Numbers are written unquoted, for example ("Id", 7) gives "(Id eq 7)", and this overload
        /// always compares with eq.
        /// </summary>
        public static Dictionary<string, string> AddOrAppendFilter(this Dictionary<string, string> obj, string chave, long valor, TipoComparacaoOData tipo = TipoComparacaoOData.Igual, TipoRelacaoFiltroOData tipoRelacao = TipoRelacaoFiltroOData.E)
        {
            var condicao = "(";

            condicao += chave + " eq " + valor.ToString();

            condicao += ")";
            if (obj.Keys.Contains("$filter"))
            {
                if (tipoRelacao == TipoRelacaoFiltroOData.E)
                {
                    obj["$filter"] = obj["$filter"] + " and " + condicao;
                }
                else
                {
                    obj["$filter"] = obj["$filter"] + " or " + condicao;
                }
            }
            else
            {
                obj.Add("$filter", condicao);
            }
            return obj;
        }

        /// <summary>
        /// This overload writes the lowercase OData boolean literals, for example ("Ativo", false)
        /// gives "(Ativo eq false)".
        /// </summary>
        public static Dictionary<string, string> AddOrAppendFilter(this Dictionary<string, string> obj, string chave, bool valor, TipoComparacaoOData tipo = TipoComparacaoOData.Igual, TipoRelacaoFiltroOData tipoRelacao = TipoRelacaoFiltroOData.E)
        {
            var condicao = "(";

            if (valor)
            {
                condicao += chave + " eq true";
            }
            else
            {
                condicao += chave + " eq false";
            }
            condicao += ")";
            if (obj.Keys.Contains("$filter"))
            {
                if (tipoRelacao == TipoRelacaoFiltroOData.E)
                {
                    obj["$filter"] = obj["$filter"] + " and " + condicao;
                }
                else
                {
                    obj["$filter"] = obj["$filter"] + " or " + condicao;
                }
            }
            else
            {
                obj.Add("$filter", condicao);
            }
            return obj;
        }

        /// <summary>
        /// A KeyValuePair cannot be changed, so the old $filter pair is removed and the combined
        /// pair is added at the end of the list. The key match is ordinal and case-sensitive, and
        /// only the first "$filter" pair is merged.
        /// </summary>
        public static List<KeyValuePair<string, string>> AddOrAppendFilter(this List<KeyValuePair<string, string>> obj, string chave, long valor, TipoComparacaoOData tipo = TipoComparacaoOData.Igual, TipoRelacaoFiltroOData tipoRelacao = TipoRelacaoFiltroOData.E)
        {
            var condicao = "(";

            condicao += chave + " eq " + valor.ToString();

            condicao += ")";
            var actual = obj.FirstOrDefault(x => x.Key == "$filter");
            if (!actual.Equals(default(KeyValuePair<string, string>)))
            {
                KeyValuePair<string, string> novaKey;
                if (tipoRelacao == TipoRelacaoFiltroOData.E)
                {
                    novaKey = new KeyValuePair<string, string>("$filter", actual.Value + " and " + condicao);
                }
                else
                {
                    novaKey = new KeyValuePair<string, string>("$filter", actual.Value + " or " + condicao);
                }
                obj.Remove(actual);
                obj.Add(novaKey);
            }
            else
            {
                obj.Add(new KeyValuePair<string, string>("$filter", condicao));
            }
            return obj;
        }

        /// <summary>
        /// This method replaces the existing $filter with a single equality, discarding any
        /// previous condition.
        /// </summary>
        public static List<KeyValuePair<string, string>> AddFilter(this List<KeyValuePair<string, string>> obj, string chave, long valor, TipoComparacaoOData tipo = TipoComparacaoOData.Igual, TipoRelacaoFiltroOData tipoRelacao = TipoRelacaoFiltroOData.E)
        {
            var condicao = "(";

            condicao += chave + " eq " + valor.ToString();

            condicao += ")";
            var actual = obj.FirstOrDefault(x => x.Key == "$filter");
            if (!actual.Equals(default(KeyValuePair<string, string>)))
            {
                obj.Remove(actual);
            }
            obj.Add(new KeyValuePair<string, string>("$filter", condicao));

            return obj;
        }

        /// <summary>
        /// An empty list leaves the collection unchanged. Otherwise the values are ORed, and an
        /// existing filter is wrapped. For example, existing "Ativo eq true" with ("Id", [1,2])
        /// becomes "(Ativo eq true) and ((Id eq 1) or (Id eq 2))". With no existing filter, the OR
        /// list is added unwrapped.
        /// </summary>
        public static Dictionary<string, string> AddOrAppendFilter(this Dictionary<string, string> obj, string chave, IEnumerable<long> valores, TipoComparacaoOData tipo = TipoComparacaoOData.Igual)
        {
            // The values are enumerated once into a list, so a lazy sequence is not evaluated
            // twice.
            var lista = valores.ToList();
            if (lista.Count == 0)
            {
                return obj;
            }
            var condicao = CondicaoOu(chave, lista);
            if (obj.Keys.Contains("$filter"))
            {
                obj["$filter"] = "(" + obj["$filter"] + ") and (" + condicao + ")";
            }
            else
            {
                obj.Add("$filter", condicao);
            }
            return obj;
        }

        /// <summary>
        /// This is the list form of the merge above. It removes the first "$filter" pair and
        /// appends the wrapped "(old) and (new)" condition.
        /// </summary>
        public static List<KeyValuePair<string, string>> AddOrAppendFilter(this List<KeyValuePair<string, string>> obj, string chave, IEnumerable<long> valores, TipoComparacaoOData tipo = TipoComparacaoOData.Igual)
        {
            var lista = valores.ToList();
            if (lista.Count == 0)
            {
                return obj;
            }
            var condicao = CondicaoOu(chave, lista);
            var actual = obj.FirstOrDefault(x => x.Key == "$filter");
            if (!actual.Equals(default(KeyValuePair<string, string>)))
            {
                obj.Remove(actual);
                condicao = "(" + actual.Value + ") and (" + condicao + ")";
            }
            obj.Add(new KeyValuePair<string, string>("$filter", condicao));
            return obj;
        }

        /// <summary>
        /// An empty value list returns early, so the previous filter stays in place. Otherwise the
        /// filter becomes only the OR list of the new values.
        /// </summary>
        public static List<KeyValuePair<string, string>> AddFilter(this List<KeyValuePair<string, string>> obj, string chave, IEnumerable<long> valores, TipoComparacaoOData tipo = TipoComparacaoOData.Igual)
        {
            var lista = valores.ToList();
            if (lista.Count == 0)
            {
                return obj;
            }
            var actual = obj.FirstOrDefault(x => x.Key == "$filter");
            if (!actual.Equals(default(KeyValuePair<string, string>)))
            {
                obj.Remove(actual);
            }
            obj.Add(new KeyValuePair<string, string>("$filter", CondicaoOu(chave, lista)));
            return obj;
        }

        /// <summary>
        /// This method gives one parenthesised equality per value joined by " or ", for example
        /// ("Id", [3,4]) gives "(Id eq 3) or (Id eq 4)". Its callers never pass an empty list.
        /// </summary>
        private static string CondicaoOu(string chave, IEnumerable<long> valores)
        {
            return string.Join(" or ", valores.Select(v => "(" + chave + " eq " + v.ToString() + ")"));
        }

        /// <summary>
        /// Unlike the dictionary overload, the value is not quoted here, so the caller must include
        /// the quotes for strings. For example, ("Nome", "'Ana'") gives "(Nome eq 'Ana')".
        /// </summary>
        public static List<KeyValuePair<string, string>> AddOrAppendFilter(this List<KeyValuePair<string, string>> obj, string chave, string valor, TipoComparacaoOData tipo = TipoComparacaoOData.Igual, TipoRelacaoFiltroOData tipoRelacao = TipoRelacaoFiltroOData.E)
        {
            var condicao = "(";

            if (tipo == TipoComparacaoOData.ExisteNoArray)
            {
                condicao += chave + "/any" + valor;
            }
            else
            {
                condicao += chave + " eq " + valor;
            }

            condicao += ")";
            var actual = obj.FirstOrDefault(x => x.Key == "$filter");
            if (!actual.Equals(default(KeyValuePair<string, string>)))
            {
                KeyValuePair<string, string> novaKey;
                if (tipoRelacao == TipoRelacaoFiltroOData.E)
                {
                    novaKey = new KeyValuePair<string, string>("$filter", actual.Value + " and " + condicao);
                }
                else
                {
                    novaKey = new KeyValuePair<string, string>("$filter", actual.Value + " or " + condicao);
                }
                obj.Remove(actual);
                obj.Add(novaKey);
            }
            else
            {
                obj.Add(new KeyValuePair<string, string>("$filter", condicao));
            }
            return obj;
        }
    }
}
