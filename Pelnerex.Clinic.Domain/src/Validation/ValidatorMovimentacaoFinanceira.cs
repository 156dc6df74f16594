/*
 * Validates financial movements. Every save rejects a zero final value. Inserts also keep the
 * movement, due and payment dates inside a window that starts at midnight 31 days back. Updates
 * refuse to change a movement whose stored status is paid or cancelled, and check the payment date
 * again.
 */
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Validation;
using System;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorMovimentacaoFinanceira : Validator<MovimentacaoFinanceira>
    {
        public ServiceMovimentacaoFinanceira Service { get; set; }

        protected override async Task DefaultValidations(ValidatorResult result, MovimentacaoFinanceira entity)
        {
            await base.DefaultValidations(result, entity); 
            
            // Only exactly zero is rejected; negative values pass this check.
            if(entity.ValorFinal == 0)
            {
                result.AddError("validation.movimentacaoFinanceira.valorFinal.invalida");
            }
        }

        protected override async Task InsertValidations(ValidatorResult result, MovimentacaoFinanceira entity)
        {
            await base.InsertValidations(result, entity);

            // This is midnight 31 days before now. At 15:00 on day 40 of a count, the bound is
            // 00:00 on day 9, so any date before that fails.
            var dataFimIntervalo = DateTime.Now.AddDays(-31).SetTime(0, 0, 0);            
            
            if (entity.DataMovimentacao < dataFimIntervalo)
            {
                result.AddError("validation.movimentacaoFinanceira.dataMovimentacao.intervalo.invalido");
            }

            // A movement date later than now is rejected, even later on the same day.
            if(entity.DataMovimentacao > DateTime.Now)
            {
                result.AddError("validation.movimentacaoFinanceira.dataMovimentacao.diaMovimentacao.invalido");
            }

            // Due dates only have a lower bound, so a due date in the future is allowed.
            if(entity.DataVencimento < dataFimIntervalo)
            {
                result.AddError("validation.movimentacaoFinanceira.dataVencimento.excedeu30dias");
            }

            // The payment date is optional; when present, it must fall between the bound and now.
            if(entity.DataPagamento != null)
            {
                if(entity.DataPagamento < dataFimIntervalo)
                {
                    result.AddError("validation.movimentacaoFinanceira.dataPagamento.excedeu30dias");
                }
                if(entity.DataPagamento > DateTime.Now)
                {
                    result.AddError("validation.movimentacaoFinanceira.dataPagamento.maiorQueDiaAtual");
                }
            }
        }


        protected override async Task UpdateValidations(ValidatorResult result, MovimentacaoFinanceira entity)
        {
            await base.UpdateValidations(result, entity);           

            // This reads the stored record, so the status checked is the saved one, not the one on
            // the incoming entity.
            var info = await Service.Get(entity.Id);

            if(info.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago || info.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Cancelado )
            {
                result.AddError("validation.movimentacaoFinanceira.editar.pagoOuaCancelado.naoPermitido");
            }


            if(entity.DataPagamento != null)
            {
                // This window keeps the current time of day instead of midnight. A payment made
                // earlier on the boundary day can pass on insert and be rejected here. Both ends
                // of the window use the same error key.
                if (entity.DataPagamento < DateTime.Now.AddDays(-31) || entity.DataPagamento > DateTime.Now)
                {
                    result.AddError("validation.movimentacaoFinanceira.dataPagamento.excedeu30dias");
                }
            }            
            
        }
    }
}
