using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// RequiredAttribute rule (null, empty and blank strings fail), reported on the validated
    /// instance's RetornoValidacao.
    /// </summary>
    public class ObrigatorioAttribute : RequiredAttribute
    {
        public ObrigatorioAttribute()
        {
            ErrorMessage = "menu.validacoes.notempty";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (IsValid(value))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
