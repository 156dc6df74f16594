/*
 * Validates a Beneficiario before it is saved, running the inherited base checks first and then
 * adding error keys or messages to the shared ValidatorResult. It checks the home phone format,
 * looks for a matching existing patient, checks the birth-date range, and checks that CPF and CNS
 * numbers are unique. Uniqueness is checked through the Beneficiario service. Validation also
 * changes the entity: it attaches the Particular plan when it is missing, and it does this before
 * plan duplicates are checked. Every check runs, so one call can report several errors.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorBeneficiario : Validator<Beneficiario>
    {
        public ServiceBeneficiario Service { get; set; }
        public ServiceConvenio ServiceConvenio { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Beneficiario entity)
        {
            await base.DefaultValidations(result, entity);

            if (!entity.IsValidTelefoneResidencial())
            {
                result.AddError("validation.telefoneResidencial.invalido");
            }

            // A patient counts as a duplicate only when all four fields match another record with
            // a different Id: name (compared case-insensitively), mother's name, birth date and
            // CPF.
            var paciente = await Service.Get(x => x.Nome.ToUpper() == entity.Nome.ToUpper() && x.Id != entity.Id
                                 && x.NomeMae == entity.NomeMae && x.DataNascimento == entity.DataNascimento
                                 && x.Cpf == entity.Cpf);
            if (paciente != null)
            {
                result.AddError("validation.beneficiario.nome.existente");
            }

            // Rejects birth dates before 1900-01-01 or later than the current time. A null date
            // fails both comparisons, so it adds no error.
            if (entity.DataNascimento != null && entity.DataNascimento < new DateTime(1900, 1, 1) || entity.DataNascimento > DateTime.Now)
            {
                result.AddError("validation.beneficiario.dataNascimento.invalida");
            }

            if (!string.IsNullOrWhiteSpace(entity.Cpf))
            {
                if (!entity.Cpf.IsValidCpf())
                {
                    result.AddError("validation.cpf.invalido");
                }

                // The record's own Id is excluded, so re-saving the same beneficiary does not
                // collide with itself. The CPF is also passed as the field value for the error.
                if (await Service.Get(x => x.Cpf == entity.Cpf && x.Id != entity.Id) != null)
                {
                    result.AddError("validation.beneficiario.cpf.existente", entity.Cpf, "Cpf");
                }
            }

            if (!string.IsNullOrWhiteSpace(entity.NumeroCns))
            {
                if (await Service.Get(x => x.NumeroCns == entity.NumeroCns && x.Id != entity.Id) != null)
                {
                    result.AddError("validation.beneficiario.numeroCNS.existente", entity.NumeroCns, "NumeroCns");
                }
            }

            // If no linked plan is of type Particular, the Particular plan is looked up and added
            // to the entity. If none exists, nothing is added and no error is raised.
            var existParticular = entity.Convenios.Any(x => x.Convenio.TipoConvenio == TipoConvenio.Particular);
            if (!existParticular)
            {
                var convenio = await ServiceConvenio.Get(x => x.TipoConvenio == TipoConvenio.Particular);
                if (convenio != null)
                {
                    entity.AddConvenio(convenio);
                }
            }

            // Groups by plan plus card number, so the same plan with two different cards is
            // allowed. For example, two entries for plan X with card 123 give one error naming X.
            var beneficiarioConvenioDuplicados = entity.Convenios.GroupBy(x => new { convenio = x.Convenio, cartao = x.NumeroCartao }).Where(y => y.Count() > 1).ToList();
            if (beneficiarioConvenioDuplicados.Count > 0)
            {
                foreach (var benfConvenio in beneficiarioConvenioDuplicados)
                {
                    result.AddError("Convênio - " + benfConvenio.Key.convenio.Nome + " com nº do cartão repetido");
                }
            }

            // Reports one error for each related patient who appears more than once, named by that
            // patient's Nome.
            var beneficiarioRelacionamentoDuplicados = entity.Relacionamentos.GroupBy(x => x.BeneficiarioRelacao).Where(y => y.Count() > 1).ToList();
            if (beneficiarioRelacionamentoDuplicados.Count > 0)
            {
                foreach (var relacionamento in beneficiarioRelacionamentoDuplicados)
                {
                    result.AddError("Paciente - " + relacionamento.Key.Nome + " está relacionado mais de uma vez com esse paciente");
                }
            }
        }
    }
}
