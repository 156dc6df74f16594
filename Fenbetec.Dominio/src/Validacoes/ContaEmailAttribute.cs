/*
 * Rejects a non-empty text that EmailAddressAttribute does not accept, and reports the failure
 * against the member being validated.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// An e-mail address. Null or empty passes.
    /// </summary>
    public class ContaEmailAttribute : ValidationAttribute
    {
        public ContaEmailAttribute()
        {
            ErrorMessage = "menu.validacoes.email";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var texto = value as string;
            // A value that is not a string becomes null here, so it passes, as does an empty text;
            // only the remaining texts go to a new EmailAddressAttribute.
            if (string.IsNullOrEmpty(texto) || new EmailAddressAttribute().IsValid(texto))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
