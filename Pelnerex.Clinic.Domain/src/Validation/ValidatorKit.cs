/*
 * Checks a Kit's description for uniqueness and its procedure list for repeats, after the base
 * checks. Uniqueness depends on the owner. A kit without a UsuarioClinic is compared with other
 * ownerless kits, and a kit with one is compared only with kits of the same user. Both cases
 * compare case-insensitively and leave out the kit itself.
 */
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorKit : Validator<Kit>
    {
        public ServiceKit Service { get; set; }
        protected override async Task DefaultValidations(ValidatorResult result, Kit entity)
        {
            await base.DefaultValidations(result, entity);

            if(entity.UsuarioClinic == null)
            {
                if(!(await Service.Get(x=> x.UsuarioClinic == null && x.Descricao.ToUpper() == entity.Descricao.ToUpper() && x.Id != entity.Id)).IsNullOrDefault())
                {
                    result.AddError("validation.kit.existente");
                }
            }
            else if (!(await Service.Get(x=> x.UsuarioClinic.Id == entity.UsuarioClinic.Id && x.Descricao.ToUpper() == entity.Descricao.ToUpper() && x.Id != entity.Id)).IsNullOrDefault())
            {
                result.AddError("validation.kit.existente");
            }



            // Items are grouped by the Procedimento value itself, so they clash when their
            // procedures compare equal. Each repeated procedure gives one error, naming its
            // Codigo.
            var duplicates = entity.Procedimentos
            .GroupBy(x => x.Procedimento)
            .Where(y => y.Count() > 1)
            .ToList();

            if (duplicates.Count > 0)
            {
                foreach (var g in duplicates)
                {
                    result.AddError("Procedimento - " + g.Key.Codigo + " está repetido");
                }
            }
        }
    }
}
