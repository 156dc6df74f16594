/*
 * String length attribute built on StringLengthAttribute, with an optional minimum; results are
 * reported under the member name with this attribute's ErrorMessage.
 */
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class TamanhoStringAttribute : StringLengthAttribute
    {
        public TamanhoStringAttribute(int maximumLength) : base(maximumLength)
        {
            ErrorMessage = "validation.tamanhoInvalido";
        }

        public TamanhoStringAttribute(int minimumLenth, int maximumLength) : base(maximumLength)
        {
            MinimumLength = minimumLenth;
            ErrorMessage = "validation.tamanhoInvalido";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                // When the Obrigatorio extension reports the member as required, a zero minimum is
                // raised to 1 on this instance itself, so an empty string then fails; the base
                // still passes null.
                if (validationContext.Obrigatorio() && MinimumLength == 0) MinimumLength = 1;
                if (base.IsValid(value, validationContext) == null) return ValidationResult.Success;
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
            catch (Exception)
            {
                return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName });
            }
        }
    }
}
