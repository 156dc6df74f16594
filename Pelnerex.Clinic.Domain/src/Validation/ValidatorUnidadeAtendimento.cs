/*
 * When ControleSala is on, Inicio, Fim and IntervaloTempo must all be filled, and each missing one
 * adds its own error. With ControleSala off, none of them is checked. The base validations run
 * after these rules.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorUnidadeAtendimento : Pelnerex.SharedKernel.Domain.Validation.Validator<UnidadeAtendimento>
    {
        public ServiceUnidadeAtendimento Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, UnidadeAtendimento entity)
        {
            // Only presence is tested here; Inicio and Fim are not compared with each other, and
            // IntervaloTempo is not compared with their span.
            if (entity.ControleSala && entity.Inicio.IsNullOrDefault())
            {
                result.AddError("validation.unidadeAtendimento.inicio.vazio");
            }

            if (entity.ControleSala && entity.Fim.IsNullOrDefault())
            {
                result.AddError("validation.unidadeAtendimento.fim.vazio");
            }

            if (entity.ControleSala && entity.IntervaloTempo.IsNullOrDefault())
            {
                result.AddError("validation.unidadeAtendimento.intervalo.vazio");
            }

            await base.DefaultValidations(result, entity);
        }
    }
}
