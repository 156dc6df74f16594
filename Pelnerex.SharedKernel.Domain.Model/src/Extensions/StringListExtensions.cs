using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class StringListExtensions
    {
        /// <summary>
        /// lista.ToString() with no argument binds to List's own ToString, so call this with a
        /// separator or as a static method.
        /// </summary>
        public static string ToString(this List<string> lista, string separetor = null)
        {
            if (separetor == null)
            {
                separetor = Environment.NewLine;
            }

            var str = string.Empty;

            foreach (var item in lista)
            {
                str += item + separetor;
            }

            // Trim removes the trailing separator only when it is whitespace, and also trims the
            // first and last items.
            str = str.Trim();

            return str;
        }
    }
}
