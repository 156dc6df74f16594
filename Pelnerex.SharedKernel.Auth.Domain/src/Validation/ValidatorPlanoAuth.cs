/*
 * Validates PlanoAuth plans and their user-count bands (Faixas). Insert checks only the band
 * structure. Update also loads the stored plan, rejects band changes once any
 * ContratoHistoricoAuth references the plan, and rejects setting DataDesativacao while a
 * ContratoAuth still uses it. All three service properties are dereferenced without null checks,
 * so they must be assigned before any update is validated.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
    public class ValidatorPlanoAuth : Validator<PlanoAuth>
    {
        public ServicePlanoAuth Service { get; set; }

        public ServiceContratoHistoricoAuth ServiceContratoHistoricoAuth { get; set; }
        public ServiceContratoAuth ServiceContratoAuth { get; set; }

        protected override async Task InsertValidations(ValidatorResult result, PlanoAuth entity)
        {
            await base.InsertValidations(result, entity);

            ValidarFaixas(result, entity);
        }

        protected override async Task UpdateValidations(ValidatorResult result, PlanoAuth entity)
        {
            await base.UpdateValidations(result, entity);

            // Any historical contract row counts as use, whether or not that contract is still
            // active.
            var planofoiUtilizado = await PlanofoiUtilizado(entity.Id);

            var entityOld = await Service.Get(entity.Id);

            var temMudancaFaixa = TemMudancaFaixa(entity, entityOld);

            if (planofoiUtilizado && temMudancaFaixa)
            {
                result.AddError("validation.planoAuth.faixas.utilizado", property: nameof(PlanoAuth.Faixas));
            }

            // Band structure is checked even after the change error above has been added, so one
            // save can report several errors.
            ValidarFaixas(result, entity);

            // Only the change from no deactivation date to a set date triggers the in-use check.
            // Changing an existing date or clearing it does not.
            if (EstaDesativando(entity, entityOld))
            {
                if (await PlanoEstaEmUso(entity.Id))
                {
                    result.AddError("validation.planoAuth.desativacao.emUso", property: nameof(PlanoAuth.DataDesativacao));
                }
            }
        }


        private async Task<bool> PlanofoiUtilizado(long planoAuthId)
        {
            // The plan counts as used when the predicate lookup returns a non-null history row.
            return await ServiceContratoHistoricoAuth.Get(x => x.PlanoAuth.Id == planoAuthId) != null;
        }

        private async Task<bool> PlanoEstaEmUso(long planoAuthId)
        {
            return await ServiceContratoAuth.Get(x => x.PlanoAuth.Id == planoAuthId) != null;
        }

        private static bool TemMudancaFaixa(PlanoAuth entityNew,PlanoAuth entityOld)
        {
            // Both projections share one timestamp for their date fields, so those fields cannot
            // cause a difference.
            var data = DateTime.Now;
            // Each band is copied with Guid and PlanoAuth set to null, so only Id, the user limits
            // and ValorFaixa can differ between the two strings. List order matters, so the same
            // bands in a different order count as a change.
            var t1 = TextJsonHelper.ToString( entityNew.Faixas.Select(faixa => new PlanoFaixaAuth()
                {
                    Id = faixa.Id,
                    DataAlteracao = data,
                    DataInclusao = data,
                    Guid = null,
                    PlanoAuth = null,
                    QuantidadeMaximaUsuario = faixa.QuantidadeMaximaUsuario,
                    QuantidadeMinimaUsuario = faixa.QuantidadeMinimaUsuario,
                    ValorFaixa = faixa.ValorFaixa,
                }).ToList());

            var t2 = TextJsonHelper.ToString(entityOld.Faixas.Select(faixa => new PlanoFaixaAuth
            {
                Id = faixa.Id,
                DataAlteracao = data,
                DataInclusao = data,
                Guid = null,
                PlanoAuth = null,
                QuantidadeMaximaUsuario = faixa.QuantidadeMaximaUsuario,
                QuantidadeMinimaUsuario = faixa.QuantidadeMinimaUsuario,
                ValorFaixa = faixa.ValorFaixa,
            }).ToList());

            // Example: old bands [1–10 at 50] and new bands [1–10 at 60] differ in ValorFaixa, so
            // this returns true.
            return t1  != t2;
        }
 
        private static bool EstaDesativando(PlanoAuth entityNew,PlanoAuth entityOld)
        {
            if(entityNew.DataDesativacao != null)
            {
                return entityOld.DataDesativacao == null;
            }
            return false;
        }

        private static void ValidarFaixas(ValidatorResult result, PlanoAuth entity)
        {

            if (!entity.Faixas.Any())
            {
                result.AddError("validation.obrigatorio", property: nameof(PlanoAuth.Faixas));
            }
            else
            {
                // Both running highs start at 0 and must rise strictly from band to band in list
                // order, so a first band with minimum 0 is rejected. Example: [1–10, 11–20]
                // passes, but [1–10, 1–20] fails the minimum check on the second band because 1 is
                // not above 1.
                var maiorMinimo = 0;
                var maiorMaximo = 0;
                foreach (var faixa in entity.Faixas)
                {
                    // No check stops the loop, so a single band can add several errors.
                    if (faixa.ValorFaixa <= 0)
                    {
                        result.AddError("validation.valorInvalido", faixa.ValorFaixa.ToString(System.Globalization.CultureInfo.CurrentCulture), nameof(PlanoAuth.Faixas));
                    }

                    if (faixa.QuantidadeMinimaUsuario > faixa.QuantidadeMaximaUsuario)
                    {
                        result.AddError("validation.planoAuth.quantidadeMinimaUsuario.maior.quantidadeMaximaUsuario", faixa.QuantidadeMinimaUsuario.ToString(), nameof(PlanoAuth.Faixas));
                    }

                    if (faixa.QuantidadeMinimaUsuario > maiorMinimo)
                    {
                        maiorMinimo = faixa.QuantidadeMinimaUsuario;
                    }
                    else
                    {
                        result.AddError("validation.planoAuth.quantidadeMinimaUsuario.invalida", faixa.QuantidadeMinimaUsuario.ToString(), nameof(PlanoAuth.Faixas));
                    }

                    // Overlap is not rejected: [1–10, 5–20] passes because 5 > 1 and 20 > 10.
                    if (faixa.QuantidadeMaximaUsuario > maiorMaximo)
                    {
                        maiorMaximo = faixa.QuantidadeMaximaUsuario;
                    }
                    else
                    {
                        result.AddError("validation.planoAuth.quantidadeMaximaUsuario.invalida", faixa.QuantidadeMaximaUsuario.ToString(), nameof(PlanoAuth.Faixas));
                    }
                }
            }
        }
    }
}
