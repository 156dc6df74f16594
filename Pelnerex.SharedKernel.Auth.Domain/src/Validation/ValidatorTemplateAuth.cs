/*
 * Validates TemplateAuth by flagging a template that repeats another record's combination of app,
 * contract, notification type and template type.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorTemplateAuth : Validator<TemplateAuth>
    {
        public ServiceTemplateAuth Service { get; set; }


        protected override async Task DefaultValidations(ValidatorResult result, TemplateAuth entity)
        {
            await base.DefaultValidations(result, entity);
            // AppAuth and ContratoAuth are compared with == on the entities themselves, not on
            // their Id as the other validators do. The record's own Id is excluded so that it can
            // be saved again.
            var itens = (await Service.GetAll(x => x.AppAuth == entity.AppAuth && x.ContratoAuth == entity.ContratoAuth && x.TipoNotificacao == entity.TipoNotificacao
          && x.TipoTemplate == entity.TipoTemplate  && x.Id != entity.Id));

            if (itens.Any())
            {
                result.AddError("validation.templateAuth.cadastrado");
            }


        }
    }
}
