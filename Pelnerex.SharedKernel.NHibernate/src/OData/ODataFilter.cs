using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Pelnerex.SharedKernel.NHibernate.OData
{
    /// <summary>
    /// Translates an OData $filter into a LINQ predicate NHibernate can run: eq/ne/gt/ge/lt/le,
    /// and/or/not, parentheses, null, string/number/bool/date literals, navigation paths a/b/c,
    /// tolower/toupper, contains/startswith/endswith. Property names match case-insensitively.
    /// </summary>
    public class ODataFilter
    {
        private static readonly Regex TokenRegex = new(
            @"\G\s*(?:(?<str>'(?:[^']|'')*')|(?<date>\d{4}-\d{2}-\d{2}(?:T\d{2}:\d{2}(?::\d{2}(?:\.\d+)?)?(?:Z|[+-]\d{2}:\d{2})?)?)|(?<num>-?\d+(?:\.\d+)?(?:[eE][+-]?\d+)?)[mMdDfFlL]?|(?<id>[A-Za-z_][A-Za-z0-9_]*(?:/[A-Za-z_][A-Za-z0-9_]*)*)|(?<sym>[(),]))",
            RegexOptions.Compiled);

        private readonly List<(string Kind, string Text)> _tokens = new();
        private readonly ParameterExpression _parameter;
        private int _position;

        private ODataFilter(Type type, string filter)
        {
            _parameter = Expression.Parameter(type, "x");
            var index = 0;
            while (index < filter.Length)
            {
                if (filter.Substring(index).Trim().Length == 0) break;
                var match = TokenRegex.Match(filter, index);
                if (!match.Success || match.Length == 0)
                    throw new ArgumentException($"$filter inválido perto de: {filter.Substring(index)}");
                var kind = new[] { "str", "date", "num", "id", "sym" }.First(k => match.Groups[k].Success);
                _tokens.Add((kind, match.Groups[kind].Value));
                index += match.Length;
            }
        }

        public static Expression<Func<T, bool>> Parse<T>(string filter)
        {
            var parser = new ODataFilter(typeof(T), filter);
            var body = parser.ParseOr();
            if (parser._position < parser._tokens.Count)
                throw new ArgumentException($"$filter inválido perto de: {parser._tokens[parser._position].Text}");
            return Expression.Lambda<Func<T, bool>>(ToBool(body), parser._parameter);
        }

        /// <summary>
        /// The member a path names from the parameter ("pessoa/nome": x.Pessoa.Nome).
        /// </summary>
        public static Expression Path(Expression parameter, string path)
        {
            Expression expression = parameter;
            foreach (var name in path.Split('/'))
            {
                var property = expression.Type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                    ?? throw new ArgumentException($"Propriedade '{name}' não existe em {expression.Type.Name}");
                expression = Expression.Property(expression, property);
            }
            return expression;
        }

        private (string Kind, string Text)? Peek => _position < _tokens.Count ? _tokens[_position] : null;

        private bool IsWord(string word) => Peek is { Kind: "id" } t && string.Equals(t.Text, word, StringComparison.OrdinalIgnoreCase);

        private void Expect(string symbol)
        {
            if (Peek is not { Kind: "sym" } t || t.Text != symbol)
                throw new ArgumentException($"$filter inválido: esperado '{symbol}'");
            _position++;
        }

        private Operand ParseOr()
        {
            var left = ParseAnd();
            while (IsWord("or"))
            {
                _position++;
                left = new Operand(Expression.OrElse(ToBool(left), ToBool(ParseAnd())));
            }
            return left;
        }

        private Operand ParseAnd()
        {
            var left = ParseUnary();
            while (IsWord("and"))
            {
                _position++;
                left = new Operand(Expression.AndAlso(ToBool(left), ToBool(ParseUnary())));
            }
            return left;
        }

        private Operand ParseUnary()
        {
            if (IsWord("not"))
            {
                _position++;
                return new Operand(Expression.Not(ToBool(ParseUnary())));
            }
            var left = ParsePrimary();
            var op = Peek is { Kind: "id" } t ? t.Text.ToLowerInvariant() : null;
            if (op is "eq" or "ne" or "gt" or "ge" or "lt" or "le")
            {
                _position++;
                return new Operand(Compare(op, left, ParsePrimary()));
            }
            return left;
        }

        private Operand ParsePrimary()
        {
            var token = Peek ?? throw new ArgumentException("$filter incompleto");
            _position++;
            switch (token.Kind)
            {
                case "str":
                    return Operand.Literal(token.Text.Substring(1, token.Text.Length - 2).Replace("''", "'"));
                case "num":
                    return Operand.Literal(token.Text.Contains('.') || token.Text.Contains('e') || token.Text.Contains('E')
                        ? decimal.Parse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture)
                        : long.Parse(token.Text, CultureInfo.InvariantCulture));
                case "date":
                    var date = DateTimeOffset.Parse(token.Text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                    return Operand.Literal(token.Text.Length > 10 && (token.Text.EndsWith("Z") || Regex.IsMatch(token.Text, @"[+-]\d{2}:\d{2}$"))
                        ? date.LocalDateTime : date.DateTime);
                case "sym" when token.Text == "(":
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
            }
            if (token.Kind != "id")
                throw new ArgumentException($"$filter inválido perto de: {token.Text}");
            switch (token.Text.ToLowerInvariant())
            {
                case "null": return Operand.Literal(null);
                case "true": return Operand.Literal(true);
                case "false": return Operand.Literal(false);
            }
            if (Peek is { Kind: "sym", Text: "(" })
                return ParseFunction(token.Text.ToLowerInvariant());
            return new Operand(Path(_parameter, token.Text));
        }

        private Operand ParseFunction(string name)
        {
            Expect("(");
            var args = new List<Operand> { ParseOr() };
            while (Peek is { Kind: "sym", Text: "," })
            {
                _position++;
                args.Add(ParseOr());
            }
            Expect(")");
            var strings = args.Select(a => a.IsLiteral ? Expression.Constant(a.Value?.ToString(), typeof(string)) : a.Expression).ToArray();
            switch (name)
            {
                case "tolower" when args.Count == 1:
                    return args[0].IsLiteral ? Operand.Literal(((string)args[0].Value)?.ToLower()) : new Operand(Call(strings[0], nameof(string.ToLower)));
                case "toupper" when args.Count == 1:
                    return args[0].IsLiteral ? Operand.Literal(((string)args[0].Value)?.ToUpper()) : new Operand(Call(strings[0], nameof(string.ToUpper)));
                case "contains" when args.Count == 2:
                    return new Operand(Call(strings[0], nameof(string.Contains), strings[1]));
                case "startswith" when args.Count == 2:
                    return new Operand(Call(strings[0], nameof(string.StartsWith), strings[1]));
                case "endswith" when args.Count == 2:
                    return new Operand(Call(strings[0], nameof(string.EndsWith), strings[1]));
                default:
                    throw new ArgumentException($"Função '{name}' não suportada no $filter");
            }
        }

        private static Expression Call(Expression instance, string method, params Expression[] args) =>
            Expression.Call(instance, typeof(string).GetMethod(method, args.Select(a => typeof(string)).ToArray()), args);

        private static Expression Compare(string op, Operand left, Operand right)
        {
            if (left.IsLiteral && right.IsLiteral)
                throw new ArgumentException("$filter compara dois valores literais");
            var l = left.IsLiteral ? Constant(left.Value, right.Expression.Type) : left.Expression;
            var r = right.IsLiteral ? Constant(right.Value, left.Expression.Type) : right.Expression;
            l = EnumToNumber(l);
            r = EnumToNumber(r);
            if (l.Type != r.Type)
            {
                // lift the non-nullable side (x.DataDesativacao eq null, x.Valor gt 10)
                var type = Nullable.GetUnderlyingType(l.Type) != null ? l.Type : r.Type;
                if (Nullable.GetUnderlyingType(type) == null && type.IsValueType) type = typeof(Nullable<>).MakeGenericType(type);
                l = l.Type == type ? l : Expression.Convert(l, type);
                r = r.Type == type ? r : Expression.Convert(r, type);
            }
            if (l.Type == typeof(string) && op is not ("eq" or "ne"))
            {
                l = Expression.Call(typeof(string).GetMethod(nameof(string.Compare), new[] { typeof(string), typeof(string) }), l, r);
                r = Expression.Constant(0);
            }
            return op switch
            {
                "eq" => Expression.Equal(l, r),
                "ne" => Expression.NotEqual(l, r),
                "gt" => Expression.GreaterThan(l, r),
                "ge" => Expression.GreaterThanOrEqual(l, r),
                "lt" => Expression.LessThan(l, r),
                _ => Expression.LessThanOrEqual(l, r)
            };
        }

        private static Expression EnumToNumber(Expression expression)
        {
            var type = Nullable.GetUnderlyingType(expression.Type) ?? expression.Type;
            if (!type.IsEnum) return expression;
            var number = Enum.GetUnderlyingType(type);
            return Expression.Convert(expression, expression.Type == type ? number : typeof(Nullable<>).MakeGenericType(number));
        }

        /// <summary>
        /// The literal as a constant of the member's type: an enum by name or number, a number, a
        /// date, a Guid; null as a nullable.
        /// </summary>
        private static Expression Constant(object value, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
                return Expression.Constant(null, underlying.IsValueType ? typeof(Nullable<>).MakeGenericType(underlying) : type);
            object converted;
            if (underlying.IsEnum)
                converted = value is string name ? Enum.Parse(underlying, name, true) : Enum.ToObject(underlying, Convert.ToInt64(value));
            else if (underlying == typeof(Guid))
                converted = Guid.Parse(value.ToString());
            else if (underlying == typeof(DateTime) && value is string text)
                converted = DateTime.Parse(text, CultureInfo.InvariantCulture);
            else if (underlying == typeof(string))
                converted = value is DateTime d ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            else
                converted = Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            return Expression.Constant(converted, underlying);
        }

        private static Expression ToBool(Operand operand)
        {
            if (operand.IsLiteral)
                return Expression.Constant(Convert.ToBoolean(operand.Value));
            var expression = operand.Expression;
            return expression.Type == typeof(bool?) ? Expression.Equal(expression, Expression.Constant(true, typeof(bool?))) : expression;
        }

        private class Operand
        {
            public Operand(Expression expression) => Expression = expression;

            public static Operand Literal(object value) => new(null) { IsLiteral = true, Value = value };

            public Expression Expression { get; }
            public bool IsLiteral { get; private init; }
            public object Value { get; private init; }

            public static implicit operator Operand(Expression expression) => new(expression);
        }
    }
}
