/*
 * Rejects a TabelaProcedimento whose Codigo or Descricao matches another table. These uniqueness
 * queries run before the base validations, so their errors are added before the base errors.
 * Service must be set.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorTabelaProcedimento : Validator<TabelaProcedimento>
    {
        public ServiceTabelaProcedimento Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, TabelaProcedimento entity)
        {
            // The two checks are independent, so a table duplicating both code and description
            // gets two errors. Excluding entity.Id lets a table be saved again unchanged.
            var tabelaCodigo = await Service.Get(x => x.Codigo == entity.Codigo && x.Id != entity.Id);

            if (!tabelaCodigo.IsNullOrDefault())
            {
                result.AddError("validation.tabelaProcedimento.codigo.existente");
            }

            var tabelaDescricao = await Service.Get(x => x.Descricao == entity.Descricao && x.Id != entity.Id);

            if (!tabelaDescricao.IsNullOrDefault())
            {
                result.AddError("validation.tabelaProcedimento.descricao.existente");
            }

            await base.DefaultValidations(result, entity);
        }
    }
}
