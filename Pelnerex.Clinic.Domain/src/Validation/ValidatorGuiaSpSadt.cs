/*
 * Prepares a GuiaSpSadt for insertion while validating it. It reloads the attendance by id and
 * requires it to have an insurer and a contract link between its executing contractor and that
 * insurer. It then copies the beneficiary data from the attendance and sets the next provider
 * guide number and the request time. The base insert validations run last, so they see these
 * filled-in fields.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using System;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorGuiaSpSadt : Validator<GuiaSpSadt>
    {
        public ServiceGuiaSpSadt Service { get; set; }
        public ServiceAtendimento ServiceAtendimento { get; set; }
        public ServiceContratadoConvenio ServiceContratadoConvenio { get; set; }
        public ServiceSequence ServiceSequence { get; set; }
        protected override async Task InsertValidations(ValidatorResult result, GuiaSpSadt entity)
        {            
            // entity.Atendimento must be set, because its Id is read here; the full record is then
            // reloaded.
            var atendimento = await ServiceAtendimento.Get(entity.Atendimento.Id);

            // This also covers an attendance that was not found; both cases give the same error
            // key.
            if (atendimento?.Convenio == null)
            {
                result.AddError("validation.guiaSpSadt.atendimento.convenio.vazio");
            }
            else
            {
                var contratadoConvenio = await ServiceContratadoConvenio.Get(x => x.Contratado.Id == atendimento.ContratadoExecutante.Id && x.Convenio.Id == atendimento.Convenio.Id);

                if(contratadoConvenio == null)
                {
                    result.AddError("validation.guiaInternacao.contratado.semConvenio");
                }
                else
                {
                    entity.ContratadoConvenioSolicitante = contratadoConvenio;
                }
            }
            // These copies run whether or not errors were recorded; with no attendance, both
            // fields become null.
            entity.Beneficiario = atendimento?.Beneficiario;            
            entity.BeneficiarioConvenio = atendimento?.BeneficiarioConvenio;

            // The number is taken from the sequence during validation, before the base checks run,
            // and whatever errors were recorded above.
            entity.NumeroGuiaPrestador = await ServiceSequence.GetNextNumeroGuiaPrestador();
            entity.DataSolicitacao = DateTime.Now;


            await base.InsertValidations(result, entity);
        }
    }
}
