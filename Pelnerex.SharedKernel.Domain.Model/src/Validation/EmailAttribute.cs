/*
 * Validation attribute that checks text with EmailHelper.IsValidEmail and reports failures under
 * the validated member's name.
 */
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class EmailAttribute : ValidationAttribute
    {
        public EmailAttribute()
        {
            ErrorMessage = "validation.emailInvalido";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                var valueItem = (value as string);
                // Null, empty and non-string values pass, since as string yields null, so a
                // required field needs a separate check such as Obrigatorio.
                if (string.IsNullOrEmpty(valueItem)) return ValidationResult.Success;
                if (EmailHelper.IsValidEmail(valueItem)) return ValidationResult.Success;
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
            catch (FormatException)
            {
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
        }
    }
}
