/*
 * Checks by reflection that a property's value equals the value of another property on the same
 * instance named by Campo, and reports a mismatch through CriarErro under the validated member's
 * name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// The value must equal that of the property named Campo on the same instance. Null or empty
    /// passes.
    /// </summary>
    public class IdenticoAttribute : ValidationAttribute
    {
        public string Campo { get; set; }

        public IdenticoAttribute(string campo)
        {
            Campo = campo;
            ErrorMessage = "menu.validacoes.identical";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // If Campo names no property, outro is null, so every non-empty value fails.
            var outro = validationContext.ObjectType.GetProperty(Campo)?.GetValue(validationContext.ObjectInstance, null);
            // Equals compares by the value's own Equals, so boxed 5 and 5 match but "5" and 5 do
            // not.
            if (value == null || value as string == string.Empty || Equals(value, outro))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
