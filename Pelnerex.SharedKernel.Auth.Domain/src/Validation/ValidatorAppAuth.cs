/*
 * Adds uniqueness checks for AppAuth records on top of the base validator's default checks,
 * querying existing records through the injected Service. Each query excludes the entity's own Id,
 * so saving an existing record again does not match itself. Each match adds a keyed error to the
 * shared result without stopping the remaining checks. Service must be set before validation runs.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorAppAuth : Validator<AppAuth>
    {
        public ServiceAppAuth Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, AppAuth entity)
        {
            await base.DefaultValidations(result, entity);

            // Both sides are lowercased, so "Portal" and "portal" count as the same name.
            if ((await Service.GetAll(x => x.Nome.ToLower() == entity.Nome.ToLower() && x.Id != entity.Id)).Any())
            {
                result.AddError("validation.appAuth.nome.cadastrado", entity.Nome, nameof(entity.Nome));
            }

            // Only one client-side app may exist; other app types have no such limit.
            if (entity.TipoApp == TipoApp.ClientSideApp)
            {
                if ((await Service.GetAll(x => x.TipoApp == TipoApp.ClientSideApp && x.Id != entity.Id)).Any())
                {
                    result.AddError("validation.appAuth.tipoApp.cadastrado", entity.TipoApp.GetDescription(), nameof(entity.TipoApp));
                }
            }

            // A null or whitespace Secret skips this check, so several apps may have no secret.
            if (!string.IsNullOrWhiteSpace(entity.Secret))
            {
                if ((await Service.GetAll(x => x.Secret.ToLower() == entity.Secret.ToLower() && x.Id != entity.Id)).Any())
                {
                    result.AddError("validation.appAuth.secret.cadastrado", entity.Secret, nameof(entity.Secret));
                }
            }

            EmailHelper.ValidaSmtp(entity.Smtp);
        }
    }
}
