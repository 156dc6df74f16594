/*
 * Validates PermissaoAuth by adding a duplicate check to the base default rules. It flags a
 * permission whose resource and profile pair already belongs to another record.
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
    public class ValidatorPermissaoAuth : Validator<PermissaoAuth>
    {
        public ServicePermissaoAuth Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, PermissaoAuth entity)
        {
            await base.DefaultValidations(result , entity);

            // Excluding entity.Id lets an existing permission be saved again without matching
            // itself.
            if ((await Service.GetAll(x => x.RecursoAppAuth.Id == entity.RecursoAppAuth.Id && x.PerfilAuth.Id == entity.PerfilAuth.Id && x.Id != entity.Id)).Any())
            {
                result.AddError("permissaoAuth.cadastrada");
            }

        }
    }
}
