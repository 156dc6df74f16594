using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Legacy.Extensions
{
    public static class StringListExtensions
    {
        public static string ToString(this List<string> lista, string separetor = null)
        {
            if (separetor == null)
            {
                // Defaults to the platform newline when no separator is given.
                separetor = Environment.NewLine;
            }
            var resultado = string.Empty;
            foreach (var item in lista)
            {
                resultado += item + separetor;
            }

            // Drops the separator added after the last item; the items stay as they are.
            return resultado.Substring(0, Math.Max(0, resultado.Length - separetor.Length));

        }
    }
}
