/*
 * Validates a Pessoa's document format and checks its names for uniqueness, after the base checks.
 * A non-empty CPF/CNPJ is unmasked in place, checked for validity and checked for use by another
 * person. The trade name and corporate name are each checked against other records,
 * case-insensitively.
 */
using System;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorPessoa : Validator<Pessoa>
    {
        public ServicePessoa Service { get; set; }        
        protected override async Task DefaultValidations(ValidatorResult result, Pessoa entity)
        {
            await base.DefaultValidations(result, entity);

            if (!String.IsNullOrEmpty(entity.CpfCnpj))
            {
                // The unmasked value is written back to the entity, so it is both what is compared
                // below and what is saved.
                entity.CpfCnpj = entity.CpfCnpj.RemoveMask();

                if (!entity.CpfCnpj.IsValidCpfCnpj())
                {
                    result.AddError("validation.pessoa.cpfCnpj.invalido", default, "CpfCnpj");
                }

                // This check runs even when the number was just found invalid, so one value can
                // produce both errors.
                if (!(await Service.Get(x => x.CpfCnpj == entity.CpfCnpj && x.Id != entity.Id)).IsNullOrDefault())
                {
                    result.AddError("validation.pessoa.cpfCnpj.existente", default, "CpfCnpj");
                }
            }            
            
            // The name checks run whether or not a document number was given.
            if (!(await Service.Get(x => x.NomeFantasia.ToUpper() == entity.NomeFantasia.ToUpper() && x.Id != entity.Id)).IsNullOrDefault())
            {
                result.AddError("validation.pessoa.nomeFantasia.existente", default, "NomeFantasia");
            }
            
            if (!(await Service.Get(x => x.RazaoSocial.ToUpper() == entity.RazaoSocial.ToUpper() && x.Id != entity.Id)).IsNullOrDefault())
            {
                result.AddError("validation.pessoa.razaoSocial.existente", default, "RazaoSocial");
            }
        }
    }
}
