/*
 * Checks that no other CentroCusto has the same Descricao, then runs the inherited checks.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorCentroCusto : Validator<CentroCusto>
    {
        public ServiceCentroCusto Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, CentroCusto entity)
        {
            // The comparison is exact and case-sensitive, unlike the name checks in other
            // validators. Excluding the own Id allows updates of the same record.
            if (await Service.Get(x => x.Descricao == entity.Descricao && x.Id != entity.Id) != null)
            {
                result.AddError("validation.centoCusto.descricao.existente");
            }
            await base.DefaultValidations(result, entity);
        }
    }
}
