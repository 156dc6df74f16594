using System;
using System.Collections.Generic;

namespace Fenbetec.Dominio.Extensoes
{
    public static class StringListTools
    {
        /// <summary>
        /// The texts, one a line; null gives an empty text.
        /// </summary>
        public static string ToStringList(this IEnumerable<string> source)
        {
            return source == null ? string.Empty : string.Join(Environment.NewLine, source);
        }
    }
}
