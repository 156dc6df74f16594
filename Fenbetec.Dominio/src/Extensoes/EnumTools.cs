/*
 * Extension helpers that turn enum and entity lists into comma-separated strings and back, and
 * read DescriptionAttribute text from enum members. ToStringArray output can be read back by
 * FromStringArray, and ToStringArrayFromEntidadeBase output by FromStringArrayToEntidadeBase, so a
 * list can be stored as "1,3,5" and rebuilt. RetornaLista uses RetornaDescricao to turn a whole
 * enum into EnumItem rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Extensoes
{
    public static class EnumTools
    {
        /// <summary>
        /// True for an enum type, and also for any generic type whose first type argument is an
        /// enum, such as a nullable enum or a List of an enum.
        /// </summary>
        public static bool IsEnum(this Type source)
        {
            if (source.IsEnum)
            {
                return true;
            }

            var genericType = source.GetGenericArguments().FirstOrDefault();
            return genericType != null && genericType.IsEnum;
        }

        /// <summary>
        /// Each comma-separated piece goes through Enum.Parse, which accepts member names or
        /// numeric text, so "1,3" and "A,B" both work. A piece that matches neither throws. Null or
        /// empty input gives an empty list.
        /// </summary>
        public static IList<T> FromStringArray<T>(this string source)
        {
            IList<T> lista = new List<T>();
            if (string.IsNullOrEmpty(source)) return lista;

            foreach (var item in source.Split(','))
                lista.Add((T)Enum.Parse(typeof(T), item));

            return lista;
        }

        /// <summary>
        /// Builds entities that carry only Id, one per comma-separated number.
        /// </summary>
        public static IList<T> FromStringArrayToEntidadeBase<T>(this string source) where T : EntidadeBase, new()
        {
            IList<T> lista = new List<T>();
            if (string.IsNullOrEmpty(source)) return lista;

            foreach (var item in source.Split(','))
            {
                lista.Add(new T { Id = Convert.ToInt64(item) });
            }

            return lista;
        }

        /// <summary>
        /// Writes the numeric value of each item, so members valued 1 and 3 give "1,3". An empty
        /// list gives "".
        /// </summary>
        public static string ToStringArray<T>(this IList<T> source) where T : IConvertible
        {
            var strings = new List<string>();
            foreach (var value in source)
                strings.Add(Convert.ToInt32(value).ToString());

            return string.Join(",", strings.ToArray());
        }

        public static string ToStringArrayFromEntidadeBase<T>(this IList<T> source) where T : EntidadeBase
        {
            IList<string> strings = new List<string>();

            foreach (var entidade in source)
            {
                strings.Add(entidade.Id.ToString());
            }
            return string.Join(",", strings.ToArray());
        }

        public static string RetornaDescricao<T>(object enumValue)
        {
            Type typ = typeof(T);
            if (!typ.IsEnum) throw new InvalidOperationException();
            // enumValue.ToString() must name a declared member, because GetField looks the field
            // up by that name.
            DescriptionAttribute atributo = typ.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return atributo == null ? enumValue.ToString() : atributo.Description;
        }

        public static int RetornaValue(this object enumValue)
        {
            // Unboxing with (int) succeeds only when the boxed value is an int or an int-backed
            // enum.
            return (int)enumValue;
        }

        public static string RetornaDescricao<T>(string enumValue)
        {
            Type typ = typeof(T);
            if (!typ.IsEnum) throw new InvalidOperationException();
            DescriptionAttribute atributo = typ.GetField(enumValue).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return atributo == null ? enumValue : atributo.Description;
        }

        /// <summary>
        /// Converte Enum para Lista da classe EnumItem
        /// </summary>
        public static IList<EnumItem> RetornaLista<T>()
        {
            var type = typeof(T);

            // Each name is parsed back to its value and unboxed to int, so the enum must be
            // int-backed.
            return
                Enum.GetNames(type)
                    .Select(name => new EnumItem { Id = (int)Enum.Parse(type, name), Name = name, Description = RetornaDescricao<T>(name) })
                    .ToList();
        }

        public static string GetDescription(this Enum source)
        {
            if (source == null) return string.Empty;

            // The ?. covers values with no single matching field, such as a combination of flags.
            // Those fall back to ToString().
            var attribute = source.GetType().GetField(source.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return attribute == null ? source.ToString() : attribute.Description;
        }

        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            // memInfo[0] requires enumVal to name a declared member.
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }
    }

    public class EnumItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
