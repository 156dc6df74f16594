/*
 * Checks that a Cbo's Codigo and Descricao are not already used by another record, then runs the
 * inherited checks.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorCbo : Validator<Cbo>
    {
        public ServiceCbo Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Cbo entity)
        {
            // Each lookup excludes the entity's own Id, so updating a record does not match
            // itself. Both checks run independently, so one call can add two errors.
            if ( await Service.Get(x => x.Codigo == entity.Codigo && x.Id != entity.Id) != null )
            {
                result.AddError("validation.cbo.codigo.existente");
            }
            if ( await Service.Get(x => x.Descricao == entity.Descricao && x.Id != entity.Id) != null )
            {
                result.AddError("validation.cbo.descricao.existente");
            }
            await base.DefaultValidations(result, entity);
        }
    }
}
