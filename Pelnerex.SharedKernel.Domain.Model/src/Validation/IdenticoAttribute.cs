/*
 * Validation attribute that passes when the validated value equals another member's value on the
 * same object, with that member looked up by name through the GetValue extension.
 */
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    /// <summary>
    /// Classe responsável por validar dois campos que devem ser identicos.
    /// </summary>
    public class IdenticoAttribute : ValidationAttribute
    {
        /// <summary>
        /// Name of the member to compare against; the error is still reported under the validated
        /// member.
        /// </summary>
        public string Campo;
        public IdenticoAttribute(string campo)
        {
            Campo = campo;
            ErrorMessage = "validation.naoIdentico";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                // This is object.Equals on the other member's value, so strings compare by content
                // and boxed numbers by type and value. If that value is null the call throws and
                // the catch reports a mismatch.
                if (validationContext.GetValue(Campo).Equals(value)) return ValidationResult.Success;
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
            catch (Exception)
            {
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
        }
    }
}
