/*
 * Validation attribute that fails when a list of Recurso objects holds two entries with the same
 * Nome and Acao. It finds duplicates by sorting the list and comparing each item with the one
 * before it.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Fenbetec.Auth.Dominio.Validacoes
{
    public class RecursoUnicoAttribute : ValidationAttribute
    {
        public RecursoUnicoAttribute()
        {
            ErrorMessage = "menu.validacoes.recurso.unico";
        }

        protected override ValidationResult IsValid(
            object value,
            ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }
            // A value that is not an IList<Recurso> passes unchecked.
            var items = value as IList<Recurso>;
            if (items == null)
            {
                return ValidationResult.Success;
            }

            string NomeAnterior = String.Empty;
            string AcaoAnterior = String.Empty;

            // After sorting, equal pairs sit next to each other, so comparing each item with the
            // previous one finds any duplicate. For example, (A,x),(A,y),(A,x) sorts to
            // (A,x),(A,x),(A,y) and fails on the second item.
            foreach (var item in items.OrderBy(x => x.Nome).ThenBy(x => x.Acao))
            {
                if (item.Nome == NomeAnterior && item.Acao == AcaoAnterior)
                {
                    return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
                }
                // The previous pair is stored only after the check, so the next item is compared
                // against this one.
                NomeAnterior = item.Nome;
                AcaoAnterior = item.Acao;
            }

            return ValidationResult.Success;


        }
    }
}
