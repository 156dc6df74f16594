/*
 * Validation attribute that fails when a list of UsuarioPerfil entries holds two links to profiles
 * with the same contract Id and profile Nome.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Fenbetec.Auth.Dominio.Validacoes
{
    public class UsuarioPerfilUnicoAttribute : ValidationAttribute
    {
        public UsuarioPerfilUnicoAttribute()
        {
            ErrorMessage = "menu.validacoes.usuarioPerfil.unico";
        }

        protected override ValidationResult IsValid(
            object value,
            ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }
            // A value that is not an IList<UsuarioPerfil> passes unchecked.
            var items = value as IList<UsuarioPerfil>;
            if (items == null)
            {
                return ValidationResult.Success;
            }

            // Any exception raised while grouping, such as one from a null Perfil or Contrato, is
            // caught, and the list is then treated as valid.
            try
            {
                // The anonymous-type key compares both values, so the same profile Nome under two
                // different contract Ids is allowed.
                foreach (var grp in items.GroupBy(x => new { x.Perfil.Contrato.Id, x.Perfil.Nome }))
                {
                    if (grp.Count() > 1)
                    {
                        return new ValidationResult(ErrorMessage, new List<string> { validationContext.MemberName }).CriarErro(validationContext);
                    }
                }
            }
            catch (Exception)
            {

            }

            return ValidationResult.Success;


        }
    }
}
