/*
 * Validates a Repasse after the base checks. Its value must be positive and no higher than the
 * procedure's base value, and each procedure and professional pair may have only one repasse.
 * Service must be set before validation.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorRepasse : Validator<Repasse>
    {
        public ServiceRepasse Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Repasse entity)
        {
            await base.DefaultValidations(result, entity);

            // Both zero and negative values fail, so 0 is rejected and 0.01 passes.
            if (entity.ValorRepasse.IsNullOrDefault() || entity.ValorRepasse < 0)
            {
                result.AddError("validation.repasse.valor.deveSerMaiorQueZero");
            }

            // A value equal to ExameProcedimento.Valor is accepted; only a strictly greater one
            // adds the error.
            if (entity.ValorRepasse > entity.ExameProcedimento.Valor)
            {
                result.AddError("validation.repasse.valor.deveSerMaiorQueValorBase");
            }

            // Excluding entity.Id stops an existing repasse from colliding with its own stored
            // record when it is edited.
            var repasse = await Service.Get(x => x.ExameProcedimento.Id == entity.ExameProcedimento.Id && x.Profissional.Id == entity.Profissional.Id && x.Id != entity.Id);

            if (!repasse.IsNullOrDefault())
            {
                result.AddError("validation.repasse.procedimento.existente");
            }
        }
    }
}
