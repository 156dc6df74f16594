/*
 * Validates RecursoAppAuth by adding a duplicate check to the base default rules.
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
    public class ValidatorRecursoAppAuth : Validator<RecursoAppAuth>
    {

        public ServiceRecursoAppAuth Service { get; set; }


        protected override async Task DefaultValidations(ValidatorResult result, RecursoAppAuth entity)
        {

            await base.DefaultValidations(result, entity);


            // A resource clashes with another record under the same AppAuth that has the same Acao
            // and Nome, compared case-insensitively through ToLower. For example,
            // "Editar"/"Clientes" clashes with "editar"/"CLIENTES". The record's own Id is
            // excluded.
            if ((await Service.GetAll(x => x.AppAuth.Id == entity.AppAuth.Id &&
            x.Acao.ToLower() == entity.Acao.ToLower() && x.Nome.ToLower() == entity.Nome.ToLower()
            && x.Id != entity.Id)).Any())
            {
                result.AddError("validation.recursoAppAuth.nome.cadastrado", entity.Nome, nameof(RecursoAppAuth.Nome));
            }
        }
    }
}
