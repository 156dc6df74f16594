/*
 * Phone attribute that passes null or empty text and otherwise requires a full match of Expressao,
 * reporting failures under the member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class TelefoneAttribute : ValidationAttribute
    {
        /// <summary>
        /// The pattern is anchored at both ends: an optional plus, digits with dashes, dots or
        /// spaces, an optional bracketed group, and a final digit. "(11) 2345-6789" and "12" pass,
        /// while "1" and "12a3" fail.
        /// </summary>
        public const string Expressao = @"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$";

        public TelefoneAttribute()
        {
            ErrorMessage = "validation.telefoneInvalido";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                var valueItem = (value as string);
                if (string.IsNullOrEmpty(valueItem)) return ValidationResult.Success;
                var resultado = Regex.Match(valueItem, Expressao, RegexOptions.IgnoreCase);
                if (resultado.Success)
                {
                    return ValidationResult.Success;
                }
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
            catch (Exception)
            {
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
        }
    }
}
