/*
 * Validates a TemplateDocumento. Its Html must be non-empty, and its Descricao must be unique per
 * TipoDocumento. That uniqueness is checked within the same Contratado, or among templates that
 * have no Contratado. Service must be set.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorTemplateDocumento : Validator<TemplateDocumento>
    {
        public ServiceTemplateDocumento Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, TemplateDocumento entity)
        {
            await base.DefaultValidations(result, entity);

            // Only null or empty Html fails; whitespace-only content passes this check.
            if (string.IsNullOrEmpty(entity.Html))
            {
                result.AddError("validation.templateDocumento.template.vazio");
            }

            // Two separate queries are needed because the first reads entity.Contratado.Id, which
            // only exists when a Contratado is set.
            if (!entity.Contratado.IsNullOrDefault())
            {
                // ToUpper on both sides makes "Receita" and "RECEITA" clash. The int casts compare
                // TipoDocumento by its numeric enum value.
                var template = await Service.Get(x => x.Contratado.Id == entity.Contratado.Id && x.Descricao.ToUpper() == entity.Descricao.ToUpper()
                    && (int)x.TipoDocumento == (int)entity.TipoDocumento && x.Id != entity.Id);

                if (!template.IsNullOrDefault())
                {
                    result.AddError("validation.template.existente");
                }
            }
            else
            {
                // Templates without a Contratado are compared only with each other, so a
                // contracted template may share a description with one that has no Contratado.
                var template = await Service.Get(x => x.Contratado == null && x.Descricao.ToUpper() == entity.Descricao.ToUpper()
                && (int)x.TipoDocumento == (int)entity.TipoDocumento && x.Id != entity.Id);

                if (!template.IsNullOrDefault())
                {
                    result.AddError("validation.template.existente");
                }
            }
        }
    }
}
