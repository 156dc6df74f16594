/*
 * Validates a budget and fills in its prices. After the base checks, it requires at least one
 * exam. For each item still priced at zero, it looks up a unit price by exam and by the budget's
 * insurer. Last, it sets the budget total from the items.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Model.Helpers;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorOrcamento : Validator<Orcamento>
    {
        public ServiceOrcamento Service { get; set; }
        public ServiceExame ServiceExame { get; set; }
        public ServiceExameProcedimento ServiceExameProcedimento { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Orcamento entity)
        {
            await base.DefaultValidations(result, entity);

            if (entity.Exames.Count < 1)
                result.AddError("validation.orcamento.exames.min", default, "Exames");

            foreach (var item in entity.Exames)
            {
                // Only a zero price triggers the lookup; any nonzero price is kept as it is.
                if(item.ValorUnitario == 0)
                {
                    var procedimento = await ServiceExameProcedimento.GetValoracao(item.Exame.Id, entity.Convenio.Id);

                    // When no value is found, the item stays at zero and the error key gets the
                    // exam description appended after a space.
                    if(procedimento != null)
                    {
                        item.ValorUnitario = procedimento.Value;
                    }
                    else
                    {
                        result.AddError("validation.orcamento.valorUnitario.notFound " + item.Exame.Descricao ); 
                    }                    
                }
            }

            // This is computed after the loop, so prices filled in above are already on the items
            // when their totals are read. It is set even when errors were recorded.
            entity.ValorTotal = entity.Exames.Sum(x => x.ValorTotal);
        }
    }
}
