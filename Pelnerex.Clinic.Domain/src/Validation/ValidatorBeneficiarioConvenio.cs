/*
 * Blocks removing a beneficiary's link to a plan of type Particular. It adds an error and then
 * still runs the inherited delete checks, so base errors are collected too.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorBeneficiarioConvenio : Validator<BeneficiarioConvenio>
    {
        public ServiceBeneficiarioConvenio Service { get; set; }

        protected override Task DeleteValidations(ValidatorResult result, BeneficiarioConvenio entity)
        {
            if (entity.Convenio.TipoConvenio == TipoConvenio.Particular)
            {
                result.AddError("validation.beneficiarioConvenio.excluir.particular");
            }
            // The base call runs even after the error above, so all delete errors are reported
            // together.
            return base.DeleteValidations(result, entity);
        }
    }
}
