/*
 * Validates links between users and profiles. The default rules reject a link to a profile whose
 * contract is cancelled and a repeated user/profile pair. Insert and update also reject the link
 * when the entity reports that the profile's user limit has been reached, and update passes the
 * stored profile into that check.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorUsuarioPerfilAuth: Validator<UsuarioPerfilAuth>
    {
        public ServiceUsuarioPerfilAuth Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, UsuarioPerfilAuth entity)
        {
            await base.DefaultValidations(result, entity);

            // PerfilAuth, its ContratoAuth and Periodo are dereferenced without null checks, so
            // they must be loaded before validation runs. The error message carries the contract
            // period as "Inicio - Fim".
            if (entity.PerfilAuth.ContratoAuth.StatusContrato == StatusContratoAuth.Cancelado)
            {
                result.AddError("validation.usuarioPerfilAuth.contrato.cancelado", string.Format("{0} - {1}", entity.PerfilAuth.ContratoAuth.Periodo.Inicio, entity.PerfilAuth.ContratoAuth.Periodo.Fim)
                    , nameof(PerfilAuth.ContratoAuth));
            }

            // Matches on user Id and profile Id and excludes this record's own Id.
            if ((await Service.GetAll(x => x.UsuarioAuth.Id == entity.UsuarioAuth.Id && x.PerfilAuth.Id == entity.PerfilAuth.Id && x.Id != entity.Id)).Any())
            {
                // A null ClienteAuth turns NomeFantasia into an empty string in the concatenation,
                // which gives a message such as " - Admin".
                result.AddError("validation.usuarioAuth.perfil.duplicado", entity.PerfilAuth.ContratoAuth.ClienteAuth?.NomeFantasia + " - " + entity.PerfilAuth?.Nome, nameof(UsuarioPerfilAuth.PerfilAuth));
            }

        }

        protected override async Task InsertValidations(ValidatorResult result, UsuarioPerfilAuth entity)
        {
            await base.InsertValidations(result, entity);

            if (entity.AtingiuLimiteMaximoUsuario())
            {
                result.AddError("validation.usuarioPerfilAuth.limite.maximo", entity.PerfilAuth.DescricaoCompleta
                    , nameof(UsuarioPerfilAuth.PerfilAuth));
            }

        }

        protected override async Task UpdateValidations(ValidatorResult result, UsuarioPerfilAuth entity)
        {
            await base.UpdateValidations(result, entity);



            // Loads the saved record so the limit check gets the profile it had before this
            // update, which may differ from entity.PerfilAuth.
            var current = await Service.Get(entity.Id);

            if (entity.AtingiuLimiteMaximoUsuario(current.PerfilAuth))
            {
                result.AddError("validation.usuarioPerfilAuth.limite.maximo", entity.PerfilAuth.DescricaoCompleta
                    , nameof(UsuarioPerfilAuth.PerfilAuth));
            }

        }


    }
}
