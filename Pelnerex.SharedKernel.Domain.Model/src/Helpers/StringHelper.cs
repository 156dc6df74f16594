using System.Text.RegularExpressions;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.Domain.Model.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// The tenant database name: the app name (unaccented, lowercase, runs of other characters
        /// as "_") plus the client's unmasked CNPJ/CPF, e.g. "clinic_12345678000195". Always a
        /// valid PostgreSQL name (starts with a letter, at most 63 characters).
        /// </summary>
        public static string GetDataBaseName(string appNome, string cnpjCpf)
        {
            var app = Regex.Replace(appNome.RemoverAcentos().ToLowerInvariant(), "[^a-z0-9]+", "_").Trim('_').Truncate(40);
            var nome = $"{app}_{cnpjCpf.RemoveMask()}";
            return (char.IsLetter(nome[0]) ? nome : "db" + nome).Truncate(63);
        }
    }
}
