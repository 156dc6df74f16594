/*
 * Counts the items of a collection value and fails it when there are fewer than MinElements,
 * reporting against the member being validated.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// A list must hold at least MinElements items. Null passes.
    /// </summary>
    public class TamanhoListaAttribute : ValidationAttribute
    {
        public int MinElements { get; set; }

        public TamanhoListaAttribute(int minElements)
        {
            MinElements = minElements;
            ErrorMessage = "menu.validacoes.tamanholista";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Only ICollection values are counted; null or any other value passes. With
            // MinElements 2, a one-item list fails and a two-item list passes; with 0, an empty
            // list passes.
            var lista = value as ICollection;
            if (lista == null || lista.Count >= MinElements)
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
        }
    }
}
