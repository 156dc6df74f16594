/*
 * Password attribute that passes null or empty text and otherwise requires a regex match of
 * Expressao, reporting failures under the member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class SenhaForteAttribute : ValidationAttribute
    {
        /// <summary>
        /// There is no start anchor, so the text only has to end in three or more characters from
        /// the class. "ab!xyz" passes on "xyz", while "ab" and "abc!" fail.
        /// </summary>
        public const string Expressao = "[A-Za-z0-9_@./#&+-]{3,}$";

        public SenhaForteAttribute()
        {
            ErrorMessage = "validation.senha.fraca";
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
