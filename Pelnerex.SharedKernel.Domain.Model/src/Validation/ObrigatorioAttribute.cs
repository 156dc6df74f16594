/*
 * Required-value attribute that reuses RequiredAttribute's check and replaces its result with this
 * attribute's ErrorMessage tied to the member name.
 */
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.SharedKernel.Domain.Model.Validation
{
    public class ObrigatorioAttribute : RequiredAttribute
    {
        public ObrigatorioAttribute() : base()
        {
            ErrorMessage = "validation.obrigatorio";

        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            try
            {
                // The base returns ValidationResult.Success, which is null, when valid. It fails
                // null values and, unless AllowEmptyStrings is set, empty or whitespace strings.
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
