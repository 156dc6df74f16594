/*
 * Validates a Profissional by running the inherited user checks first, then rules on its CBO list,
 * its Convenio links and its Secretaria links. Every rule adds errors to the shared
 * ValidatorResult and lets the remaining rules run. The method also changes the entity: it marks a
 * lone CBO as principal, and it attaches the Particular convenio when none is linked.
 * ServiceConvenio must be set before validation runs.
 */
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.Clinic.Domain.Validation
{
    using Pelnerex.Clinic.Domain.Model.Helpers;

    public class ValidatorProfissional : ValidatorUsuarioClinic<Profissional>
    {
        /// <summary>
        /// This is dereferenced whenever the professional has no Particular convenio, so leaving it
        /// unset fails validation in that case.
        /// </summary>
        public ServiceConvenio ServiceConvenio { get; set; }
        protected override async Task DefaultValidations(ValidatorResult result, Profissional entity)
        {
            await base.DefaultValidations(result, entity);

            // A single CBO is made principal instead of being reported. With zero CBOs neither
            // branch runs and no error is added.
            if (entity.Cbos.Count == 1)
            {
                var cbo = entity.Cbos.FirstOrDefault();

                if (cbo != null && !cbo.Principal)
                {
                    cbo.Principal = true;
                }
            }
            else if (entity.Cbos.Count > 1)
            {
                // Exactly one principal is required. For example, three CBOs with two flagged give
                // 2 and the "somenteUm" error; none flagged gives 0 and the "deveInformar" error.
                var cboPrincipal = entity.Cbos.Count(x => x.Principal);
                if (cboPrincipal == 0)
                {
                    result.AddError("validation.profissional.cboPrincipal.deveInformar", null, nameof(entity.Cbos));
                }
                else if (cboPrincipal > 1)
                {
                    result.AddError("validation.profissional.cboPrincipal.deveInformar.somenteUm", null, nameof(entity.Cbos));
                }
            }

            //convenios 
            var duplicacoesConvenios = entity.Convenios.GroupBy(x => x.Convenio)
                .Where(y => y.Count() > 1)
                .ToList();

            // Grouping uses Convenio equality, so a convenio linked three times forms one group
            // and produces one error naming it.
            if (duplicacoesConvenios.Count > 0)
            {
                foreach (var item in duplicacoesConvenios)
                {
                    result.AddError($"Convênio - {item.Key.Nome} está repetido");
                }
            }

            // This runs after the duplicate check, so the added Particular link never counts as a
            // repeat here. If the service finds no Particular convenio, nothing is added and no
            // error is raised.
            if (!entity.Convenios.Any(x => x.Convenio.TipoConvenio == TipoConvenio.Particular))
            {
                var convenioParticular = await ServiceConvenio.Get(x => x.TipoConvenio == TipoConvenio.Particular);

                if (convenioParticular != null)
                {
                    entity.AddConvenio(convenioParticular, null);
                }
            }

            //secretarias 
            var duplicacoesSecretarias = entity.Secretarias.GroupBy(x => x.Secretaria)
              .Where(y => y.Count() > 1)
              .ToList();

            // This works like the convenio check: one error per repeated secretary, whatever the
            // repeat count.
            if (duplicacoesSecretarias.Count > 0)
            {
                foreach (var item in duplicacoesSecretarias)
                {
                    result.AddError($"Secretária - {item.Key.Nome} está repetida");
                }
            }
        }
    }
}
