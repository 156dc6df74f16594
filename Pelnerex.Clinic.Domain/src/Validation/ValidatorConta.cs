/*
 * Runs the inherited checks first, then rejects a Conta whose name matches another record's name,
 * ignoring case.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorConta : Validator<Conta>
    {
        public ServiceConta Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Conta entity)
        {
            await base.DefaultValidations(result, entity);

            // Names are upper-cased on both sides, so "Caixa" and "CAIXA" clash. The error has no
            // value argument and is tied to the Nome field.
            if (await Service.Get(x => x.Nome.ToUpper() == entity.Nome.ToUpper() && x.Id != entity.Id) != null)
            {
                result.AddError("validation.conta.exists", null, nameof(Conta.Nome));
            }
        }
    }
}
