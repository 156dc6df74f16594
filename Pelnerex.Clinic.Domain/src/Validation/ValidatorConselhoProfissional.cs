/*
 * Checks that a ConselhoProfissional's Codigo, Sigla and Nome are each unique among other records,
 * then runs the inherited checks.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorConselhoProfissional : Validator<ConselhoProfissional>
    {
        public ServiceConselhoProfissional Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, ConselhoProfissional entity)
        {
            // The three lookups are independent and each excludes the entity's own Id. A record
            // clashing on all three fields therefore gets three separate errors, and every lookup
            // runs even after one fails.
            if (await Service.Get(x => x.Codigo == entity.Codigo && x.Id != entity.Id) != null)
            {
                result.AddError("validation.conselhoProfissional.codigo.existente");
            }
            if (await Service.Get(x => x.Sigla == entity.Sigla && x.Id != entity.Id) != null)
            {
                result.AddError("validation.conselhoProfissional.sigla.existente");
            }
            if (await Service.Get(x => x.Nome == entity.Nome && x.Id != entity.Id) != null)
            {
                result.AddError("validation.conselhoProfissional.nome.existente");
            }
            await base.DefaultValidations(result, entity);
        }
    }
}
