/*
 * Applies StringLengthAttribute's length check, first raising the minimum to 1 for a required
 * member, and reports a failure against the member being validated.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// StringLengthAttribute rule; a required field counts a minimum of 1. Null passes.
    /// </summary>
    public class TamanhoStringAttribute : StringLengthAttribute
    {
        public TamanhoStringAttribute(int maximumLength) : base(maximumLength)
        {
            ErrorMessage = "menu.validacoes.stringlength";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // The raised minimum is written to this attribute's MinimumLength, where the base
            // check reads it: with maximum 50 on a required field, empty text fails and fifty
            // characters pass. An explicit minimum is kept.
            if (validationContext.Obrigatorio() && MinimumLength == 0)
            {
                MinimumLength = 1;
            }
            if (IsValid(value))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
