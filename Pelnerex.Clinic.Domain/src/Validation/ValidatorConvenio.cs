/*
 * Validates a Convenio for save and delete. On save, the inherited checks run first, then name and
 * ANS-registration uniqueness, CNPJ validity, and a rule that at most one plan may be of type
 * Particular. Delete validation forbids removing the Particular plan. Together these keep the
 * single Particular plan that ValidatorBeneficiario attaches to beneficiaries.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorConvenio : Validator<Convenio>
    {
        public ServiceConvenio Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Convenio entity)
        {
            await base.DefaultValidations(result, entity);

            // A case-insensitive name comparison that excludes the plan's own Id. The error is
            // tied to the Nome field.
            if (await Service.Get(x => x.Nome.ToUpper() == entity.Nome.ToUpper() && x.Id != entity.Id) != null)
            {
                result.AddError("validation.convenio.nome.existente", null, nameof(Convenio.Nome));
            }

            // The registration number is optional: uniqueness is checked only when it is
            // non-empty.
            if(!string.IsNullOrEmpty(entity.RegistroAns))
            {
                if (await Service.Get(x => x.RegistroAns == entity.RegistroAns && x.Id != entity.Id) != null)
                {
                    result.AddError("validation.convenio.numeroAns.existente", null, nameof(Convenio.RegistroAns));
                }
            }
            

            // The CNPJ is checked with no empty-value guard, unlike RegistroAns above, so its
            // validity rule applies whether or not a value is filled in.
            if (!entity.Cnpj.IsValidCnpj())
            {
                result.AddError("validation.cnpj.invalido");
            }

            // Only one Particular plan may exist. A second one is rejected, while re-saving the
            // existing one passes because its own Id is excluded.
            if (entity.TipoConvenio == TipoConvenio.Particular)
            {
                if (await Service.Get(x => x.TipoConvenio == TipoConvenio.Particular && x.Id != entity.Id) != null)
                {
                    result.AddError("validation.convenio.tipoConvenio.particular.existente", null, nameof(Convenio.TipoConvenio));
                }
            }
        }

        /// <summary>
        /// Deleting the Particular plan adds an error, and the base delete checks still run
        /// afterwards.
        /// </summary>
        protected override Task DeleteValidations(ValidatorResult result, Convenio entity)
        {
            if (entity.TipoConvenio == TipoConvenio.Particular)
            {
                result.AddError("validation.convenio.excluir.tipoConvenio.particular");
            }
            return base.DeleteValidations(result, entity);
        }
    }
}
