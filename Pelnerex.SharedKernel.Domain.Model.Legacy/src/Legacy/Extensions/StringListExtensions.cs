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

            // Trim drops the trailing separator only when it is whitespace; a non-whitespace
            // separator remains at the end.
            return resultado.Trim();

        }
    }
}
