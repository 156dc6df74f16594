/*
 * Rejects a procedure whose Codigo is already used by another procedure in the same
 * TabelaProcedimento, after the base checks.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorProcedimento : Validator<Procedimento>
    {
        public ServiceProcedimento Service { get; set; }
        protected override async Task DefaultValidations(ValidatorResult result, Procedimento entity)
        {
            await base.DefaultValidations(result, entity);

            // The same code in a different table is allowed. entity.TabelaProcedimento must be
            // set, because its Id is read.
            if (!(await Service.Get(x => x.Codigo == entity.Codigo && x.TabelaProcedimento.Id == entity.TabelaProcedimento.Id && x.Id != entity.Id)).IsNullOrDefault())
            {
                result.AddError("validation.procedimento.codigo.existente");
            }
        }
    }
}
