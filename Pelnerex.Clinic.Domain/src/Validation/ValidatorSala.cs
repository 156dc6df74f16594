/*
 * Rejects a Sala whose Descricao is already used by another room, after the base validations.
 * Service must be set before validation.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorSala : Validator<Sala>
    {
        public ServiceSala Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Sala entity)
        {
            await base.DefaultValidations(result, entity);

            // The Id exclusion lets an existing room be saved again with its unchanged
            // description.
            var sala = await Service.Get(x => x.Descricao == entity.Descricao && x.Id != entity.Id);

            if (!sala.IsNullOrDefault())
            {
                result.AddError("validation.sala.descricao.alreadyExists");
            }
        }
    }
}
