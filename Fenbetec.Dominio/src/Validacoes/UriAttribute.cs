/*
 * Accepts only texts that System.Uri judges well-formed and absolute, and reports a failure
 * against the member being validated.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// An absolute, well-formed address. Null or empty passes.
    /// </summary>
    public class UriAttribute : ValidationAttribute
    {
        public UriAttribute()
        {
            ErrorMessage = "menu.validacoes.uri";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var texto = value as string;
            // A relative text such as /inicio fails; a value that is not a string becomes null and
            // passes, like an empty text.
            if (string.IsNullOrEmpty(texto) || System.Uri.IsWellFormedUriString(texto, System.UriKind.Absolute))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
