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

            // Drops the separator added after the last item; the items stay as they are.
            str = str.Substring(0, Math.Max(0, str.Length - separetor.Length));

            return str;
        }
    }
}
