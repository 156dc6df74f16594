/*
 * Validation attribute that fails when a list of Perfil objects holds two or more entries with the
 * same Nome. The failure reports the message key set in the constructor against the validated
 * member.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Fenbetec.Auth.Dominio.Validacoes
{
    public class PerfilUnicoAttribute : ValidationAttribute
    {
        public PerfilUnicoAttribute()
        {
            ErrorMessage = "menu.validacoes.perfil.unico";
        }

        protected override ValidationResult IsValid(
            object value,
            ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }
            // A value that is not an IList<Perfil>, such as null, passes without any check.
            var items = value as IList<Perfil>;
            if (items == null)
            {
                return ValidationResult.Success;
            }

            // GroupBy on strings uses default equality, which is case-sensitive, so "Admin" and
            // "admin" land in separate groups.
            foreach (var grp in items.GroupBy(x => x.Nome))
            {
                if (grp.Count() > 1)
                {
                    // Returns at the first group with a count above one, passing the result
                    // through CriarErro with the same context.
                    return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
                }
            }

            return ValidationResult.Success;


        }
    }
}
