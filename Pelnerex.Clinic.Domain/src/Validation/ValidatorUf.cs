/*
 * Rejects a Uf whose Codigo, Sigla or Nome is already used by another Uf, then runs the base
 * validations. Service must be set before validation.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorUf : Validator<Uf>
    {
        public ServiceUf Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Uf entity)
        {
            // Each field gets its own query and error, so one Uf can collect up to three errors.
            // Excluding entity.Id lets an unchanged record be saved again.
            var ufCodigo = await Service.Get(x => x.Codigo == entity.Codigo && x.Id != entity.Id);

            if (!ufCodigo.IsNullOrDefault())
            {
                result.AddError("validation.uf.codigo.existente");
            }

            var ufSigla = await Service.Get(x => x.Sigla == entity.Sigla && x.Id != entity.Id);

            if (!ufSigla.IsNullOrDefault())
            {
                result.AddError("validation.uf.sigra.existente");
            }

            var ufNome = await Service.Get(x => x.Nome == entity.Nome && x.Id != entity.Id);

            if (!ufNome.IsNullOrDefault())
            {
                result.AddError("validation.uf.nome.existente");
            }

            await base.DefaultValidations(result, entity);
        }
    }
}
