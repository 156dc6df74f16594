/*
 * Runs the inherited checks, then requires a Documento to have both Html and Descricao.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dtos;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorDocumento : Validator<Documento>
    {
        public ServiceDocumento Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, Documento entity)
        {            
            await base.DefaultValidations(result, entity);

            // An empty Html or an empty Descricao produces the same single error key, so the
            // message does not say which field is missing.
            if(string.IsNullOrEmpty(entity.Html) || string.IsNullOrEmpty(entity.Descricao))
            {
                result.AddError("validation.documento.descricao.vazio");
            }
        }
    }
}
