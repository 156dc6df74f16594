namespace Pelnerex.Ans.Tiss.WebService.Helpers
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;

    public static class CsvHelper
    {
        // One line: the object's public properties in declaration order, joined by the separator; null as empty,
        // a schema enum as its value in the schema ("22", not "Item22").
        public static string ToCsv(object obj, string separator)
        {
            return string.Join(separator, obj.GetType().GetProperties()
                .OrderBy(p => p.MetadataToken)
                .Select(p => Texto(p.GetValue(obj))));
        }

        private static string Texto(object valor)
        {
            if (valor is Enum)
            {
                return valor.GetType().GetField(valor.ToString()).GetCustomAttribute<XmlEnumAttribute>()?.Name ?? valor.ToString();
            }
            return valor?.ToString() ?? "";
        }
    }
}
