using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Extensoes
{
    /// <summary>
    /// Type helpers behind the definitions ServicoDefinicao sends to the web client.
    /// </summary>
    public static class DefinicaoTools
    {
        /// <summary>
        /// Follows a dotted path of property names from tipo ("AppDeploy.Nome"). Returns the last
        /// property's type under "tipo" and the camelCase path, after caminho, under "caminho";
        /// null when a name is not found.
        /// </summary>
        public static Dictionary<string, object> EncontrarAtributo(Type tipo, string campo, string caminho)
        {
            var partes = campo.Split(new[] { '.' }, 2);
            var propriedade = tipo?.GetProperty(partes[0]);
            if (propriedade == null)
            {
                return null;
            }

            caminho = string.IsNullOrEmpty(caminho) ? partes[0].FromPascalToCamelCase() : caminho + "." + partes[0].FromPascalToCamelCase();
            if (partes.Length > 1)
            {
                return EncontrarAtributo(propriedade.PropertyType, partes[1], caminho);
            }
            return new Dictionary<string, object> { { "tipo", propriedade.PropertyType }, { "caminho", caminho } };
        }

        /// <summary>
        /// The client's type for a .NET type: "string", "number", "boolean", "date"; an enum gives
        /// its member list (EnumTools.RetornaLista), a value object the map of its fields, an
        /// entity "object". Other types give null.
        /// </summary>
        public static object GetJsEquivalent(this Type source)
        {
            var tipo = Nullable.GetUnderlyingType(source) ?? source;
            if (tipo.IsEnum)
            {
                return typeof(EnumTools).GetMethod(nameof(EnumTools.RetornaLista)).MakeGenericMethod(tipo).Invoke(null, null);
            }
            if (tipo == typeof(string) || tipo == typeof(char) || tipo == typeof(Guid))
            {
                return "string";
            }
            if (tipo == typeof(bool))
            {
                return "boolean";
            }
            if (tipo == typeof(DateTime) || tipo == typeof(DateTimeOffset))
            {
                return "date";
            }
            if (tipo.IsPrimitive || tipo == typeof(decimal))
            {
                return "number";
            }
            if (typeof(IObjetoValor).IsAssignableFrom(tipo))
            {
                var campos = new Dictionary<string, object>();
                foreach (var propriedade in tipo.GetProperties().Where(p => p.PropertyType != tipo && p.PropertyType.GetJsEquivalent() != null))
                {
                    campos.Add(propriedade.Name.FromPascalToCamelCase(), new Dictionary<string, object> { { "type", propriedade.PropertyType.GetJsEquivalent() } });
                }
                return campos;
            }
            if (typeof(IEntidade).IsAssignableFrom(tipo))
            {
                return "object";
            }
            return null;
        }

        /// <summary>
        /// True only for the IList&lt;T&gt; interface type itself, as entities declare their lists.
        /// </summary>
        public static bool IsGenericList(this Type source)
        {
            return source.IsGenericType && source.GetGenericTypeDefinition() == typeof(IList<>);
        }

        /// <summary>
        /// True for IList&lt;X&gt; where X derives from tipo (X == tipo gives false).
        /// </summary>
        public static bool IsGenericListOfSubclass(this Type source, Type tipo)
        {
            return source.IsGenericList() && source.GetGenericArguments()[0].IsSubclassOf(tipo);
        }

        /// <summary>
        /// Value types (Nullable judged by its underlying type), string, decimal, DateTime and the
        /// other single-value types.
        /// </summary>
        public static bool IsPrimitiveType(this Type source)
        {
            var tipo = Nullable.GetUnderlyingType(source) ?? source;
            return tipo.IsValueType || tipo == typeof(string) || Convert.GetTypeCode(tipo) != TypeCode.Object;
        }

        /// <summary>
        /// Puts dict under tag in the entry key of source, creating the entry; a tag already there
        /// takes dict's values beside its own (min and max of two attributes under one
        /// stringLength).
        /// </summary>
        public static void AddOrExtendExistent(this Dictionary<string, object> source, string key, Dictionary<string, object> dict, string tag)
        {
            if (!source.ContainsKey(key))
            {
                source.Add(key, new Dictionary<string, object>());
            }
            var regras = (Dictionary<string, object>)source[key];
            if (!regras.ContainsKey(tag))
            {
                regras.Add(tag, new Dictionary<string, object>());
            }
            var regra = (Dictionary<string, object>)regras[tag];
            foreach (var item in dict)
            {
                regra[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// The property a lambda such as x =&gt; x.Nome selects; a value-type member comes wrapped
        /// in a Convert node, which is unwrapped. Any other body throws ArgumentException.
        /// </summary>
        public static PropertyInfo GetPropertyFromExpression<T>(this Expression<Func<T, object>> source)
        {
            var corpo = source.Body is UnaryExpression unario ? unario.Operand : source.Body;
            var membro = corpo as MemberExpression;
            if (membro == null)
            {
                throw new ArgumentException();
            }
            return (PropertyInfo)membro.Member;
        }
    }
}
