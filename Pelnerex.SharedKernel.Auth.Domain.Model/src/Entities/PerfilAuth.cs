/*
 * Represents a named profile within a contract, with flags for initial permission and for whether
 * plan limits apply.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Text.RegularExpressions;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class PerfilAuth : EntityBase
    {
        [Obrigatorio]
        public ContratoAuth ContratoAuth { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        public string Nome { get; set; }

        public bool PermissaoInicial { get; set; }

        public bool IncideLimitesPlano { get; set; }

        [Obrigatorio]
        public string DescricaoCompleta
        {
            get
            {
                // Null contract, app or client parts become empty text, so the result always has
                // both separators, as in "App - Cliente - Vendas".
                return (ContratoAuth?.AppAuth?.Nome + " - " + ContratoAuth?.ClienteAuth?.NomeFantasia) + " - " + Nome;
            }
        }

        public static string NomePerfilAdminiistrador { get { return "Administrador"; } }

        public string GetNamePerfilBase()
        {
            // Removes everything from the first underscore that is followed by at least two
            // characters, so "Gerente_42" gives "Gerente" while "Gerente_x" stays unchanged; a
            // null Nome throws.
            return Regex.Replace(Nome, @"(_\w.+)", "");
        }
    }
}
