/*
 * Validates UsuarioAuth. It strips the mask from the phone number, rejects a Login or
 * CelularNumero that another user already has, and on insert replaces the password with its hash
 * before the base insert rules run.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorUsuarioAuth: Validator<UsuarioAuth>
    {
        public ServiceUsuarioAuth Service { get; set; }


        protected override async Task DefaultValidations(ValidatorResult result, UsuarioAuth entity)
        {

            // The mask is stripped before base validation and the duplicate lookup, so both of
            // them work with the unmasked value, and the entity keeps it.
            entity.CelularNumero = StringExtensions.RemoveMask(entity.CelularNumero);


            await base.DefaultValidations(result, entity);

            // Login is compared case-insensitively, and the record's own Id is excluded.
            if ((await Service.GetAll(x => x.Login.ToLower() == entity.Login.ToLower() && x.Id != entity.Id))
                .Any())
            {
                result.AddError("validation.usuarioAuth.login.cadastrado", entity.Login, nameof(UsuarioAuth.Login));
            }

            // A blank phone skips the uniqueness check, so any number of users can have no phone.
            if (!string.IsNullOrWhiteSpace(entity.CelularNumero))
            {
                if ((await Service.GetAll(x => x.CelularNumero.ToLower() == entity.CelularNumero.ToLower() && x.Id != entity.Id))
               .Any())
                {
                    result.AddError("validation.usuarioAuth.celularNumero.cadastrado", entity.CelularNumero, nameof(UsuarioAuth.CelularNumero));
                }
            }
            


        }

        protected override async Task InsertValidations(ValidatorResult result, UsuarioAuth entity)
        {
            // Senha is hashed only on insert, so the base insert rules see the hash and an update
            // leaves Senha as supplied.
            entity.Senha = CryptoHelper.ComputeHashMd5(entity.Senha);
            await base.InsertValidations(result, entity);
        }
    }
}
