/*
 * Validation attribute that strips the mask with RemoveMask and accepts the value only when
 * IsValidCpfCnpj does. Any other outcome yields ErrorMessage tied to the validated member's name.
 */
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public sealed class CnpjCpfAttribute : ValidationAttribute
    {
        public CnpjCpfAttribute()
        {
            ErrorMessage = "validadion.cnpjCpfInvalido";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                var valueString = ((string)value).RemoveMask();
                if (valueString.IsValidCpfCnpj()) return ValidationResult.Success;
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
            catch (Exception)
            {
                // A non-string value makes the cast throw, and this catch turns that, or any
                // failure inside the extensions, into the same invalid result.
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
        }
    }
}
