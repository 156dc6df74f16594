/*
 * Prepares and checks a Despesa. It first calls GeraSinonimo on the entity, then rejects linked
 * procedures that repeat the same procedure code with the same plan, and finally runs the
 * inherited checks. All duplicate pairs are combined into one error message.
 */
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorDespesa : Validator<Despesa>
    {
        public ServiceDespesa Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Despesa entity)
        {
            // This runs before any check, so the entity is changed even when validation later
            // fails.
            entity.GeraSinonimo();

            if (entity.Procedimentos?.Count > 0)
            {
                // Groups by procedure code plus plan, so the same code under different plans is
                // allowed.
                var duplicados = entity.Procedimentos
                    .GroupBy(x => new {x.Procedimento.Codigo, x.Convenio } )
                    .Where(g => g.Count() > 1)
                    .Select(g => g.Key)
                    .ToList();

                if(duplicados.Count > 0)
                {
                    string mensagemValidacao = null;
                    // Joins the pairs with ", ". For example, codes P1 with plan X and P2 with
                    // plan Y give "Procedimentos P1 vinculado com X, P2 vinculado com Y
                    // duplicados!".
                    foreach(var duplicado in duplicados)
                    {
                        if(mensagemValidacao is null)
                        {
                            mensagemValidacao = duplicado.Codigo + " vinculado com " + duplicado.Convenio.Nome;
                        }
                        else
                        {
                            mensagemValidacao = mensagemValidacao + ", " + duplicado.Codigo + " vinculado com " + duplicado.Convenio.Nome;
                        }
                    }
                    result.AddError("Procedimentos " + mensagemValidacao + " duplicados!");
                }
            }

            await base.DefaultValidations(result, entity);
        }
    }
}
