/*
 * Validates a request to open an internment guide, given as a SolicitacaoInternacaoDto. It looks
 * up each record the request refers to and records an error for each one that is missing. It is
 * not an override: it builds its own ValidatorResult and returns it together with every loaded
 * entity, so the caller can build the guide without querying again. A lookup that found nothing
 * comes back as null in the tuple, and the tuple is returned even when errors were recorded.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorGuiaInternacao : Validator<GuiaInternacao>
    {
        public ServiceGuiaInternacao Service { get; set; }
        public ServiceAtendimento ServiceAtendimento { get; set; }
        public ServiceProfissional ServiceProfissional { get; set; }
        public ServiceCbo ServiceCbo { get; set; }
        public ServiceCid ServiceCid { get; set; }
        public ServiceContratadoConvenio ServiceContratadoConvenio { get; set; }
        public async Task<(ValidatorResult result, Atendimento atendimento, Profissional profissionalSolicitante, Cbo cboProfissionalSolicitante, Cid cidPrincipal, ContratadoConvenio contratadoConveio)> InsertValidations(SolicitacaoInternacaoDto entity)
        {
            var result = new ValidatorResult();

            // The lookups run one after another and none of them stops early, so every missing
            // reference is reported in a single pass.
            var atendimento = await ServiceAtendimento.Get(entity.AtendimentoId);

            if (atendimento == null)
            {
                result.AddError("validation.guiaInternacao.atendimento.vazio");
            }

            // This is also true when the attendance itself was not found, so a missing attendance
            // yields two errors.
            if (atendimento?.Convenio == null)
            {
                result.AddError("validation.guiaInternacao.convenio.vazio");
            }

            var profissionalSolicitante = await ServiceProfissional.Get(entity.ProfissionalSolicitanteId);

            if (profissionalSolicitante == null)
            {
                result.AddError("validation.guiaInternacao.profissionalSolicitante.vazio");
            }

            var cboProfissionalSolicitante = await ServiceCbo.Get(entity.CboProfissionalSolicitanteId);

            if (cboProfissionalSolicitante == null)
            {
                result.AddError("validation.guiInternacao.cbo.naoEncontrato");
            }

            // The main CID is optional. A null or default id skips the lookup, leaves cidPrincipal
            // null and adds no error.
            Cid cidPrincipal = null;
            if (!entity.CidPrincipalId.IsNullOrDefault())
            {
                cidPrincipal = await ServiceCid.Get(entity.CidPrincipalId);
                if (cidPrincipal == null)
                {
                    result.AddError("validation.guiInternacao.cid.naoEncontrato");
                }
            }

            // The contractor link is only looked up when the attendance and its insurer were
            // found above.
            ContratadoConvenio contratadoConveio = null;
            if (atendimento?.Convenio != null)
            {
                contratadoConveio = await ServiceContratadoConvenio.Get(x => x.Contratado.Id == atendimento.ContratadoExecutante.Id && x.Convenio.Id == atendimento.Convenio.Id);

                if(contratadoConveio == null)
                {
                    result.AddError("validation.guiaInternacao.contratado.semConvenio");
                }
            }

            // The caller must check result for errors before using the returned entities.
            return (result, atendimento, profissionalSolicitante, cboProfissionalSolicitante, cidPrincipal, contratadoConveio);
        }
    }
}
