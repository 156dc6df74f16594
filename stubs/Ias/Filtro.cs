// Stand-in for the IAS sign-in service (an outside server): the OData subset its lists take: $filter with
// eq/ne/gt/ge/lt/le, and/or/not and parentheses over fields (a/b for nested ones), numbers, 'text', true, false,
// null; $orderby (field [desc], comma-separated), $skip, $top.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Ias.StandIn
{
    public static class Filtro
    {
        public static IEnumerable<JsonObject> Aplica(IEnumerable<JsonObject> itens, string filtro)
        {
            if (string.IsNullOrWhiteSpace(filtro))
                return itens;
            var expressao = new Leitor(filtro).Le();
            return itens.Where(expressao);
        }

        public static IEnumerable<JsonObject> Ordena(IEnumerable<JsonObject> itens, string ordem)
        {
            if (string.IsNullOrWhiteSpace(ordem))
                return itens;
            IOrderedEnumerable<JsonObject> ordenados = null;
            foreach (var parte in ordem.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var termos = parte.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var desc = termos.Length > 1 && termos[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Func<JsonObject, string> chave = x => Chave(Valor(x, termos[0]));
                ordenados = ordenados == null
                    ? (desc ? itens.OrderByDescending(chave, Comparador.Instancia) : itens.OrderBy(chave, Comparador.Instancia))
                    : (desc ? ordenados.ThenByDescending(chave, Comparador.Instancia) : ordenados.ThenBy(chave, Comparador.Instancia));
            }
            return ordenados ?? itens;
        }

        public static JsonNode Valor(JsonObject item, string caminho)
        {
            JsonNode atual = item;
            foreach (var parte in caminho.Split('/'))
            {
                if (atual is not JsonObject objeto)
                    return null;
                atual = Loja.Campo(objeto, parte);
            }
            return atual;
        }

        private static string Chave(JsonNode no) => no switch
        {
            null => null,
            JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(),
            _ => no.ToJsonString()
        };

        private static int Compara(string a, string b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out var x)
                && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out var y))
                return x.CompareTo(y);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private class Comparador : IComparer<string>
        {
            public static readonly Comparador Instancia = new();
            public int Compare(string a, string b) => Compara(a, b);
        }

        private class Leitor
        {
            private readonly List<string> _pedacos = new();
            private int _pos;

            public Leitor(string texto)
            {
                for (var i = 0; i < texto.Length;)
                {
                    var c = texto[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    if (c == '(' || c == ')') { _pedacos.Add(c.ToString()); i++; continue; }
                    if (c == '\'')
                    {
                        var fim = i + 1;
                        var valor = "";
                        while (fim < texto.Length)
                        {
                            if (texto[fim] == '\'' && fim + 1 < texto.Length && texto[fim + 1] == '\'') { valor += '\''; fim += 2; continue; }
                            if (texto[fim] == '\'') break;
                            valor += texto[fim++];
                        }
                        if (fim >= texto.Length)
                            throw new FormatException("$filter: texto sem fim");
                        _pedacos.Add("'" + valor);
                        i = fim + 1;
                        continue;
                    }
                    var inicio = i;
                    while (i < texto.Length && !char.IsWhiteSpace(texto[i]) && texto[i] != '(' && texto[i] != ')')
                        i++;
                    _pedacos.Add(texto.Substring(inicio, i - inicio));
                }
            }

            public Func<JsonObject, bool> Le()
            {
                var expressao = Ou();
                if (_pos != _pedacos.Count)
                    throw new FormatException($"$filter: '{_pedacos[_pos]}' inesperado");
                return expressao;
            }

            private string Proximo => _pos < _pedacos.Count ? _pedacos[_pos] : null;

            private bool Aceita(string palavra)
            {
                if (Proximo == null || !Proximo.Equals(palavra, StringComparison.OrdinalIgnoreCase))
                    return false;
                _pos++;
                return true;
            }

            private Func<JsonObject, bool> Ou()
            {
                var esquerda = E();
                while (Aceita("or"))
                {
                    var a = esquerda; var b = E();
                    esquerda = x => a(x) || b(x);
                }
                return esquerda;
            }

            private Func<JsonObject, bool> E()
            {
                var esquerda = Termo();
                while (Aceita("and"))
                {
                    var a = esquerda; var b = Termo();
                    esquerda = x => a(x) && b(x);
                }
                return esquerda;
            }

            private Func<JsonObject, bool> Termo()
            {
                if (Aceita("not"))
                {
                    var negado = Termo();
                    return x => !negado(x);
                }
                if (Aceita("("))
                {
                    var dentro = Ou();
                    if (!Aceita(")"))
                        throw new FormatException("$filter: falta ')'");
                    return dentro;
                }
                var campo = Proximo ?? throw new FormatException("$filter: falta o campo");
                _pos++;
                var operador = (Proximo ?? throw new FormatException("$filter: falta o operador")).ToLowerInvariant();
                _pos++;
                var literal = Proximo ?? throw new FormatException("$filter: falta o valor");
                _pos++;
                string valor = literal.StartsWith('\'') ? literal.Substring(1)
                    : literal.Equals("null", StringComparison.OrdinalIgnoreCase) ? null
                    : literal.ToLowerInvariant() is "true" or "false" ? literal.ToLowerInvariant() : literal;
                Func<int, bool> teste = operador switch
                {
                    "eq" => c => c == 0,
                    "ne" => c => c != 0,
                    "gt" => c => c > 0,
                    "ge" => c => c >= 0,
                    "lt" => c => c < 0,
                    "le" => c => c <= 0,
                    _ => throw new FormatException($"$filter: operador '{operador}' não suportado")
                };
                return x => teste(Compara(Chave(Valor(x, campo)), valor));
            }
        }
    }
}
