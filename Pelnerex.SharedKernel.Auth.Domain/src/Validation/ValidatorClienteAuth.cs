/*
 * Rejects a ClienteAuth whose RazaoSocial or CnpjCpf already belongs to another stored record,
 * after the base validator's default checks. Both queries go through the injected Service and
 * exclude the entity's own Id, and both always run, so one record can get two errors.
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

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorClienteAuth : Validator<ClienteAuth>
    {
        public ServiceClienteAuth Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, ClienteAuth entity)
        {
            await base.DefaultValidations(result, entity);

            // Comparison lowercases both sides, so values that differ only in letter case are
            // duplicates.
            if ((await Service.GetAll(x => x.RazaoSocial.ToLower() == entity.RazaoSocial.ToLower() && x.Id != entity.Id)).Any())
            {
                result.AddError("validation.clienteAuth.razaoSocial.cadastrado", entity.RazaoSocial, nameof(entity.RazaoSocial));
            }

            // There is no blank check here, so two records with empty CnpjCpf values also match.
            if ((await Service.GetAll(x => x.CnpjCpf.ToLower() == entity.CnpjCpf.ToLower() && x.Id != entity.Id)).Any())
            {
                result.AddError("validation.clienteAuth.cnpjCpf.cadastrado", entity.CnpjCpf, nameof(entity.CnpjCpf));
            }
        }
    }
}
