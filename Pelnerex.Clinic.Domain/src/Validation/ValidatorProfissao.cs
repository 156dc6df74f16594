/*
 * Rejects a profession whose description exactly matches another record's, then runs the base
 * checks.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorProfissao : Validator<Profissao>
    {
         public ServiceProfissao Service { get; set; }
         protected override async Task DefaultValidations(ValidatorResult result, Profissao entity)
         {
             // The comparison uses ==, with no upper-casing as in the other validators here. It
             // runs before the base validations, so this error is recorded first.
             if (!(await Service.Get(x => x.Descricao == entity.Descricao && x.Id != entity.Id)).IsNullOrDefault())
             {
                 result.AddError("validation.profissao.descicao.existente");
             }
             await base.DefaultValidations(result, entity);
         }
    }
}
