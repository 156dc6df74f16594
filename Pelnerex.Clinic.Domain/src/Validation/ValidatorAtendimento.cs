/*
 * Validates attendance records; the only rule here stops deleting one that is already billed or
 * finalized.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorAtendimento : Validator<Atendimento>
    {
        #region Services
        public ServiceAtendimento Service { get; set; }
        public ServiceUsuarioClinic<UsuarioClinic> ServiceUsuarioClinic { get; set; }
        public ServiceContratadoSecretaria ServiceContratadoSecretaria { get; set; }
        #endregion

        /// <summary>
        /// The base delete rules are not called here, and the check needs no lookups.
        /// </summary>
        protected override async Task DeleteValidations(ValidatorResult result, Atendimento entity)
        {
            if (entity.IsFaturado() || entity.IsFinalizado())
            {
                result.AddError("validation.atendimento.excluir.finalizadoOuFaturado");
            }

            // No asynchronous work happens; this only satisfies the async signature.
            await Task.CompletedTask;
        }
    }
}
