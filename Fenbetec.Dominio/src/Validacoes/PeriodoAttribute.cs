/*
 * Checks that a Periodo does not end before it starts, and reports a failure against the member
 * being validated.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// A Periodo whose Fim, when set, is not before Inicio. Null passes.
    /// </summary>
    public class PeriodoAttribute : ValidationAttribute
    {
        public PeriodoAttribute()
        {
            ErrorMessage = "menu.validacoes.periodo";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var periodo = value as Periodo;
            // The null-conditional lets through both a null value (or one that is not a Periodo)
            // and a period with no end; an end equal to the start passes, while an end one day
            // before it fails.
            if (periodo?.Fim == null || periodo.Fim >= periodo.Inicio)
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
