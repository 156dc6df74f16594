/*
 * Turns an OData filter string into a Dynamic LINQ predicate in two passes. The constructor splits
 * the text into tokens. Traduz then walks those tokens with a recursive-descent parser: the levels
 * Ou, E, Nao, Comparacao and Primario give or the lowest precedence and a single operand the
 * highest. Each level returns a Termo holding the generated text and, for fields and literals, the
 * CLR type. Literals never enter the text; Valor appends them to the caller's list as @n,
 * converted to the type of the field they are compared with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Traduz um $filter OData v3 para o texto do System.Linq.Dynamic.Core; os literais vão
    /// para a lista de valores (@0, @1...) já no tipo do campo comparado. Campos ignoram
    /// maiúsculas (numeroCartao = NumeroCartao) e a/b é um caminho. Um filtro que não se lê lança
    /// FormatException.
    /// </summary>
    public class FiltroOData
    {
        /// <summary>
        /// Only these six keywords, matched case-sensitively, make Comparacao read a right-hand
        /// operand; any other token after an operand ends the comparison.
        /// </summary>
        private static readonly Dictionary<string, string> Operadores = new Dictionary<string, string>
        {
            { "eq", "==" }, { "ne", "!=" }, { "gt", ">" }, { "ge", ">=" }, { "lt", "<" }, { "le", "<=" }
        };

        /// <summary>
        /// Root entity type against which every field path in the filter is resolved.
        /// </summary>
        private readonly Type _tipo;
        private readonly string _texto;
        private readonly List<object> _valores;
        /// <summary>
        /// Filled once by Separa in the constructor; _posicao indexes the next unread token and is
        /// shared by every parse method.
        /// </summary>
        private readonly List<string> _simbolos = new List<string>();
        private int _posicao;

        public FiltroOData(Type tipo, string texto, List<object> valores)
        {
            _tipo = tipo;
            _texto = texto;
            _valores = valores;
            Separa();
        }

        public string Traduz()
        {
            var retorno = Ou().Texto;
            if (_posicao < _simbolos.Count)
            {
                throw Erro("sobra " + _simbolos[_posicao]);
            }
            return retorno;
        }

        /// <summary>
        /// Caminho a/b resolvido nas propriedades de tipo, ignorando maiúsculas: "empresa/id" dá
        /// "Empresa.Id".
        /// </summary>
        public static string Caminho(Type tipo, string caminho, out Type tipoFinal)
        {
            // Each segment is looked up on the type reached by the previous one, so the final type
            // is that of the last property; an unknown segment raises FormatException naming the
            // type where the lookup failed.
            var nomes = new List<string>();
            foreach (var parte in caminho.Split('/'))
            {
                var propriedade = tipo.GetProperty(parte, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (propriedade == null)
                {
                    throw new FormatException("Campo desconhecido em " + tipo.Name + ": " + caminho);
                }
                nomes.Add(propriedade.Name);
                tipo = propriedade.PropertyType;
            }
            tipoFinal = tipo;
            return string.Join(".", nomes);
        }

        private class Termo
        {
            public string Texto;
            public Type Tipo;
            public object Literal;
            public bool EhLiteral;
            public bool EhNulo;
        }

        /// <summary>
        /// Left-associative: a or b or c folds into ((a || b) || c).
        /// </summary>
        private Termo Ou()
        {
            var termo = E();
            while (Aceita("or"))
            {
                termo = new Termo { Texto = "(" + termo.Texto + " || " + E().Texto + ")" };
            }
            return termo;
        }

        /// <summary>
        /// Ou calls this for each of its operands, which makes and bind tighter than or: x or y and
        /// z yields (x || (y &amp;&amp; z)).
        /// </summary>
        private Termo E()
        {
            var termo = Nao();
            while (Aceita("and"))
            {
                termo = new Termo { Texto = "(" + termo.Texto + " && " + Nao().Texto + ")" };
            }
            return termo;
        }

        /// <summary>
        /// not recurses into itself, so not not x is accepted. It negates a single comparison, and
        /// a whole and/or chain only when that chain is parenthesized.
        /// </summary>
        private Termo Nao()
        {
            if (Aceita("not"))
            {
                return new Termo { Texto = "!(" + Nao().Texto + ")" };
            }
            return Comparacao();
        }

        /// <summary>
        /// Reads an operand, an optional operator and a second operand. Each side's literal is
        /// converted to the other side's type, so in Idade gt 30 with an int field the long 30 is
        /// stored as int 30.
        /// </summary>
        private Termo Comparacao()
        {
            var esquerda = Primario();
            var simbolo = Atual();
            if (simbolo == null || !Operadores.ContainsKey(simbolo))
            {
                return esquerda;
            }
            // Consumes the operator token before the right operand is read.
            _posicao++;
            var direita = Primario();
            return new Termo { Texto = "(" + Valor(esquerda, direita.Tipo) + " " + Operadores[simbolo] + " " + Valor(direita, esquerda.Tipo) + ")" };
        }

        /// <summary>
        /// Dispatches on the next token's first character or keyword. The keywords are checked
        /// before the identifier branch, so true, false, null and the three function names can
        /// never be read as field names.
        /// </summary>
        private Termo Primario()
        {
            var simbolo = Proximo();
            if (simbolo == "(")
            {
                var termo = Ou();
                // The closing parenthesis is mandatory; without it the parse fails with "esperado
                // )".
                Espera(")");
                return new Termo { Texto = "(" + termo.Texto + ")" };
            }
            if (simbolo.StartsWith("'"))
            {
                // Strips the surrounding quotes and undoes doubled quotes: 'O''Neil' becomes
                // O'Neil.
                return Literal(simbolo.Substring(1, simbolo.Length - 2).Replace("''", "'"));
            }
            if (simbolo.StartsWith("datetime'"))
            {
                // Skips the 9 characters of datetime' and drops the closing quote; the inner text
                // is parsed with the invariant culture.
                return Literal(DateTime.Parse(simbolo.Substring(9, simbolo.Length - 10), CultureInfo.InvariantCulture));
            }
            if (char.IsDigit(simbolo[0]) || simbolo[0] == '-')
            {
                // Type suffixes are dropped. A dot selects decimal and anything else long, so 1.5m
                // gives decimal 1.5 and -7L gives long -7; Valor later converts these to the
                // field's type.
                var numero = simbolo.TrimEnd('L', 'l', 'M', 'm', 'D', 'd', 'F', 'f');
                return Literal(numero.Contains(".")
                    ? (object)decimal.Parse(numero, CultureInfo.InvariantCulture)
                    : long.Parse(numero, CultureInfo.InvariantCulture));
            }
            switch (simbolo)
            {
                case "true":
                    return Literal(true);
                case "false":
                    return Literal(false);
                case "null":
                    // null keeps the text null and no type and is never sent as a value, so Nome
                    // eq null gives (Nome == null).
                    return new Termo { Texto = "null", EhLiteral = true, EhNulo = true };
                // The arguments come part first, field second: substringof('x',Nome) becomes
                // Nome.Contains(@n), with the part converted to string.
                case "substringof":
                    Espera("(");
                    var parte = Primario();
                    Espera(",");
                    var campo = Primario();
                    Espera(")");
                    return new Termo { Texto = campo.Texto + ".Contains(" + Valor(parte, typeof(string)) + ")", Tipo = typeof(bool) };
                case "startswith":
                // Here the text comes first and the prefix or suffix second: startswith(Nome,'A')
                // gives Nome.StartsWith(@n).
                case "endswith":
                    Espera("(");
                    var texto = Primario();
                    Espera(",");
                    var inicio = Primario();
                    Espera(")");
                    var metodo = simbolo == "startswith" ? ".StartsWith(" : ".EndsWith(";
                    return new Termo { Texto = texto.Texto + metodo + Valor(inicio, typeof(string)) + ")", Tipo = typeof(bool) };
            }
            // Any other token starting with a letter or underscore is a field path; Caminho fixes
            // its casing and returns its type for literal conversion.
            if (char.IsLetter(simbolo[0]) || simbolo[0] == '_')
            {
                var caminho = Caminho(_tipo, simbolo, out var tipo);
                return new Termo { Texto = caminho, Tipo = tipo };
            }
            throw Erro("inesperado " + simbolo);
        }

        /// <summary>
        /// A literal carries its runtime type, so when both sides of a comparison are literals, the
        /// left one is converted to the right one's type.
        /// </summary>
        private static Termo Literal(object valor)
        {
            return new Termo { Literal = valor, EhLiteral = true, Tipo = valor.GetType() };
        }

        /// <summary>
        /// Um literal vira @n, convertido ao tipo do outro lado da comparação quando se conhece.
        /// </summary>
        private string Valor(Termo termo, Type tipoDoOutroLado)
        {
            // Non-literals and null go into the text unchanged.
            if (!termo.EhLiteral || termo.EhNulo)
            {
                return termo.Texto;
            }
            var valor = termo.Literal;
            // Nullable field types are unwrapped, so a literal compared with an int? field is
            // converted to int.
            var tipo = tipoDoOutroLado == null ? null : Nullable.GetUnderlyingType(tipoDoOutroLado) ?? tipoDoOutroLado;
            if (tipo != null && tipo != valor.GetType())
            {
                // An enum accepts a name in any casing or a number. Other types go through
                // Convert.ChangeType, which throws on text that does not parse and on values out
                // of range.
                valor = tipo.IsEnum
                    ? (valor is string nome ? Enum.Parse(tipo, nome, true) : Enum.ToObject(tipo, valor))
                    : Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
            }
            // The index is taken after the add, so it is the position of the value just appended.
            _valores.Add(valor);
            return "@" + (_valores.Count - 1);
        }

        /// <summary>
        /// Splits the text into tokens: single-character parentheses and commas, quoted strings,
        /// and runs of letters, digits and _-./: that cover names, paths, numbers and operators
        /// alike. Whitespace only separates tokens; any other character throws.
        /// </summary>
        private void Separa()
        {
            var i = 0;
            while (i < _texto.Length)
            {
                var c = _texto[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                var inicio = i;
                if (c == '(' || c == ')' || c == ',')
                {
                    i++;
                }
                else if (c == '\'')
                {
                    i = FimDoTexto(i);
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
                {
                    // The run stops at whitespace, a parenthesis, a comma or a quote, so eq'x'
                    // still splits into eq and 'x'.
                    while (i < _texto.Length && (char.IsLetterOrDigit(_texto[i]) || "_-./:".IndexOf(_texto[i]) >= 0))
                    {
                        i++;
                    }
                    // The word datetime directly followed by a quote is extended over the quoted
                    // part, making datetime'...' a single token.
                    if (_texto.Substring(inicio, i - inicio) == "datetime" && i < _texto.Length && _texto[i] == '\'')
                    {
                        i = FimDoTexto(i);
                    }
                }
                else
                {
                    throw Erro("caractere " + c);
                }
                _simbolos.Add(_texto.Substring(inicio, i - inicio));
            }
        }

        /// <summary>
        /// i points at the opening quote; returns the index just past the closing one. A doubled
        /// quote is skipped as part of the text, and reaching the end first throws.
        /// </summary>
        private int FimDoTexto(int i)
        {
            i++;
            while (true)
            {
                if (i >= _texto.Length)
                {
                    throw Erro("texto sem fim");
                }
                if (_texto[i] == '\'')
                {
                    if (i + 1 < _texto.Length && _texto[i + 1] == '\'')
                    {
                        i += 2;
                        continue;
                    }
                    return i + 1;
                }
                i++;
            }
        }

        private string Atual()
        {
            // Null marks the end of the tokens; Aceita and Comparacao treat it as "no match"
            // rather than as an error.
            return _posicao < _simbolos.Count ? _simbolos[_posicao] : null;
        }

        private string Proximo()
        {
            // Unlike Atual, running out of tokens here is an error, because the caller needs an
            // operand.
            var simbolo = Atual() ?? throw Erro("fim inesperado");
            _posicao++;
            return simbolo;
        }

        private bool Aceita(string simbolo)
        {
            // Exact, case-sensitive match that consumes the token only on success, so callers can
            // probe for optional keywords.
            if (Atual() != simbolo)
            {
                return false;
            }
            _posicao++;
            return true;
        }

        private void Espera(string simbolo)
        {
            if (!Aceita(simbolo))
            {
                throw Erro("esperado " + simbolo);
            }
        }

        private FormatException Erro(string detalhe)
        {
            // Every parse error is a FormatException that carries the full filter text.
            return new FormatException("$filter inválido (" + detalhe + "): " + _texto);
        }
    }
}
