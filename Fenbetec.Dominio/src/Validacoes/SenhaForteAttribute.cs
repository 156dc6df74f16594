/*
 * Tests a non-empty text against the shared Expressao pattern through ValidaSenhaForte, and
 * reports a failure against the member being validated.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// The pattern ServicoDefinicao exports for the web client. Null or empty passes.
    /// </summary>
    public class SenhaForteAttribute : ValidationAttribute
    {
        /// <summary>
        /// Public const, so other code can read the same pattern text; as written, it needs at
        /// least three characters from letters, digits and _@./#&amp;+- just before the end of the
        /// text.
        /// </summary>
        public const string Expressao = @"[A-Za-z0-9_@./#&+-]{3,}$";

        public SenhaForteAttribute()
        {
            ErrorMessage = "menu.validacoes.senhaforte";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var texto = value as string;
            if (string.IsNullOrEmpty(texto) || texto.ValidaSenhaForte(Expressao))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
