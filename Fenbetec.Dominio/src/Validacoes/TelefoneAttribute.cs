using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// Optional leading +, optional area code in parentheses, then digits, dashes, dots or spaces, ending in a digit. Null or empty passes.
    /// </summary>
    public class TelefoneAttribute : ValidationAttribute
    {
        public const string Expressao = @"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$";

        public TelefoneAttribute()
        {
            ErrorMessage = "menu.validacoes.telefone";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var texto = value as string;
            if (string.IsNullOrEmpty(texto) || texto.ValidaTelefone(Expressao))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
