/*
 * Builds billing history entries for a contract. NewSoftware prices a span of days from the plan's
 * band value, the accumulated adjustment and, for per-user plans, the user count.
 * NewDiasExperiencia splits the plan's trial days into zero-value discount entries, one per
 * calendar month. Both read PlanoAuth and QuantidadeUsuarios from the contract.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System;
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class ContratoHistoricoAuth : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public  ContratoAuth ContratoAuth { get; set; }

        public  PlanoAuth PlanoAuth { get; set; }

        public  TipoHistoricoContrato TipoHistoricoContrato { get; set; }

        [Obrigatorio]
        public  Periodo Periodo { get; set; }

        [Obrigatorio]
        public  int Quantidade { get; set; }

        public int Dias { get; set; }

        [Obrigatorio]
        public  decimal Valor { get; set; }

        public  long? FinanceFaturamentoId { get; set; }

        public static ContratoHistoricoAuth NewSoftware(ContratoAuth contrato, DateTime end)
        {
            // The span starts on the first of end's month, unless the plan changed earlier in that
            // same month; it then starts on the day of that change, with the time of day dropped.
            var start = end.StartOfMonth();

            if (contrato.DataUltimaAlteracaoPlano.HasValue)
            {
                if (start.Year == contrato.DataUltimaAlteracaoPlano.Value.Year)
                {
                    if (start.Month == contrato.DataUltimaAlteracaoPlano.Value.Month)
                    {
                        var dia = contrato.DataUltimaAlteracaoPlano.Value.Day;

                        if (dia > DateTime.DaysInMonth(start.Year, start.Month))
                            dia = DateTime.DaysInMonth(start.Year, start.Month);

                        start = new DateTime(start.Year, start.Month, dia);
                    }
                }
            }

            return NewSoftware(contrato, start, end);
        }

        public static ContratoHistoricoAuth NewSoftware(ContratoAuth contrato, DateTime start, DateTime end)
        {
            var valorMensal = ContratoAuth.GetFaixaValor(contrato.PlanoAuth, contrato.QuantidadeUsuarios);


            // ReajusteAcumulado is a percentage, so 10 turns a band value of 300 into 330.
            var percentual = contrato.ReajusteAcumulado / 100;

            if (percentual > decimal.Zero)
            {
                valorMensal = valorMensal + (valorMensal * percentual);
            }

            // The daily rate uses the length of end's month, and the day count includes both ends:
            // day 1 to day 30 of a 30-day month gives 30 days at 11 each, a total of 330.
            var valorDiario = valorMensal / DateTime.DaysInMonth(end.Year, end.Month);

            var dias = (end - start).Days + 1;

            // A zero user count is raised to 1 on the contract itself, so the caller sees the
            // changed count afterwards.
            if (contrato.QuantidadeUsuarios == 0)
                contrato.QuantidadeUsuarios = 1;

            // Per-user plans also multiply by the user count, so 3 users turn the 330 above into
            // 990; PlanoAuth must not be null here.
            var valor = contrato.PlanoAuth.TipoPlano == TipoPlano.Usuario ? valorDiario * dias * contrato.QuantidadeUsuarios
                : valorDiario * dias;

            return new ContratoHistoricoAuth
            {
                ContratoAuth = contrato,
                Periodo = new Periodo(start, end),
                PlanoAuth = contrato.PlanoAuth,
                Dias = dias,
                Quantidade = contrato.QuantidadeUsuarios, 
                TipoHistoricoContrato = TipoHistoricoContrato.Software,
                Valor = valor
            };
        }

        public static IEnumerable<ContratoHistoricoAuth> NewDiasExperiencia(ContratoAuth contratoAuth, DateTime data)
        {
            var historicos = new List<ContratoHistoricoAuth>();

            // A plan with no trial days yields an empty list.
            var dias = contratoAuth.PlanoAuth.ExperienciaDias;

            var contador = 0;

            while (dias > 0)
            {
                DateTime start;
                DateTime end;
                int qtdDias;

                // The first entry runs from the start of data's day to the end of its month. If
                // that exceeds the trial days, the remaining count drops to zero or below and the
                // loop stops.
                if (contador == 0)
                {
                    start = data.StartOfDay();
                    end = data.EndOfMonth();
                    qtdDias = (end.Day - data.Day) + 1;
                }
                else
                {
                    // Each later entry begins on the first of the next month and covers either the
                    // remaining days or the whole month.
                    data = data.AddMonths(1);
                    start = data.StartOfMonth();
                    var diasMes = DateTime.DaysInMonth(data.Year, data.Month);

                    if (diasMes >= dias)
                    {
                        end = start.AddDays(dias - 1).EndOfDay();
                        qtdDias = dias;
                    }
                    else
                    {
                        end = data.EndOfMonth();
                        qtdDias = diasMes;
                    }
                }

                historicos.Add(new ContratoHistoricoAuth()
                {
                    ContratoAuth = contratoAuth,
                    Periodo = new Periodo(start, end),
                    PlanoAuth = contratoAuth.PlanoAuth,
                    Dias = qtdDias,
                    Quantidade = contratoAuth.QuantidadeUsuarios,
                    TipoHistoricoContrato = TipoHistoricoContrato.DescontoExperiencia,
                    Valor = decimal.Zero
                });

                contador++;

                // Example: 30 trial days starting on day 20 of a 31-day month give an entry of 12
                // days, then an entry of 18 days from the 1st through the end of the 18th of the
                // next month.
                dias = dias - qtdDias;
            }

            return historicos;
        }
    }   
}
