/*
 * Builds cash-flow summaries for one account from paid financial movements, either one row per day
 * of a month or one row per month of a year, and passes the chosen list to the PDF service. Both
 * builders query ServicoMovimentacaoFinanceira once per period. They sum payables as negative
 * values and the other movements as positive values. A period with no movements opens with the
 * previous period's closing balance. GerarRelatorioPdf parses the date, picks a builder from the
 * period-type text and hands the rows on.
 */
namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelnerex.LorlaTec.Dominio.Entidades;
    using Pelnerex.LorlaTec.Dominio.ObjetosValor;
    using Pelnerex.LorlaTec.Dominio.Pdf;
    using Pelnerex.LorlaTec.Dominio.ViewModels;
    using Fenbetec.Dominio.Extensoes;
    using Newtonsoft.Json;

    /// <summary>
    /// Realiza ações relacionadas ao fluxo de caixa
    /// </summary>
    public class ServicoFluxoCaixa
    {
        /// <summary>
        /// Source of the movement queries; each day or month processed by the builders issues one
        /// Consulta call against it.
        /// </summary>
        private readonly ServicoMovimentacaoFinanceira _servicoMovimentacaoFinanceira;
        /// <summary>
        /// Renders the final row list; only GerarRelatorioPdf uses it.
        /// </summary>
        private readonly IServicoPdf _servicoPdf;

        public ServicoFluxoCaixa(ServicoMovimentacaoFinanceira servicoMovimentacaoFinanceira, IServicoPdf servicoPdf)
        {
            _servicoMovimentacaoFinanceira = servicoMovimentacaoFinanceira;
            _servicoPdf = servicoPdf;
        }

        /// <param name="dataVencimento">Data da movimentação</param>
        /// <returns>List<FluxoCaixaViewModel></returns>
        public List<FluxoCaixaViewModel> RetornaValoresTotaisPorMes(long contaId, DateTime dataVencimento)
        {
            var listaFluxoCaixaViewModel = new List<FluxoCaixaViewModel>();
            // The window starts at midnight on the first of the month, so the day part of
            // dataVencimento is ignored and any date in the month yields the same rows.
            var periodoInicio = new DateTime(dataVencimento.Year, dataVencimento.Month, 1);
            // The window ends at 23:59:59 of the same day; after the first iteration, both bounds
            // shift forward by one day together.
            var periodoFim = new DateTime(dataVencimento.Year, dataVencimento.Month, 1, 23, 59, 59);
            var valorDespesa = 0m;
            var valorReceita = 0m;
            var valorInicial = 0m;
            var valorFinal = 0m;
            var qtdDespesas = 0;
            var qtdReceitas = 0;

            // The day number of the returned date sets how many daily rows are produced.
            var quantidadeDias = DateTimeTools.LastDayOfMonth(periodoInicio.Month, periodoInicio.Year).Day;

            for (int i = 1; i <= quantidadeDias; i++)
            {
                if (i > 1)
                {
                    periodoInicio = periodoInicio.AddDays(1);
                    periodoFim = periodoFim.AddDays(1);
                }

                // Ordering by payment date makes movimentacoes[0] the earliest paid movement of
                // the day.
                var movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.Conta.Id == contaId
                                                                                   && x.DataPagamento >= periodoInicio
                                                                                   && x.DataPagamento <= periodoFim
                                                                                   && x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago)
                                                                           .OrderBy(x => x.DataPagamento)
                                                                           .ToList();

                if (movimentacoes.Count() > 0)
                {
                    foreach (var movimentacao in movimentacoes)
                    {
                        // The opening balance is the Saldo of the day's earliest movement; it is
                        // reassigned on every pass with the same value.
                        valorInicial = movimentacoes[0].Saldo;

                        if (movimentacao.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                        {
                            // Payables are accumulated negated, so the closing sum below can
                            // simply add valorDespesa.
                            valorDespesa -= movimentacao.ValorFinal;
                            qtdDespesas++;
                        }
                        else
                        {
                            valorReceita += movimentacao.ValorFinal;
                            qtdReceitas++;
                        }
                    }
                }
                else
                {
                    // A day without movements opens with the previous day's closing balance, or
                    // zero on the first day of the month.
                    valorInicial = valorFinal;
                }

                // Example: an opening Saldo of 100, one receipt of 50 and one payable of 30 give
                // 50 + (-30) + 100 = 120, which becomes the opening of the next day without
                // movements.
                var saldoFinalDia = valorReceita + valorDespesa + valorInicial;
                valorFinal = saldoFinalDia;

                var fluxoCaixa = new FluxoCaixaViewModel()
                {
                    DataMovimentacao = $"{periodoInicio.ToShortDateString()}",
                    QuantidadeDespesas = qtdDespesas,
                    ValorDespesas = valorDespesa,
                    QuantidadeReceitas = qtdReceitas,
                    ValorReceitas = valorReceita,
                    ValorFinal = saldoFinalDia,
                    ValorInicial = valorInicial
                };
                listaFluxoCaixaViewModel.Add(fluxoCaixa);
              
                // Counts and sums are per day and reset here; valorFinal is not reset because it
                // carries into the next day.
                qtdReceitas = 0;
                qtdDespesas = 0;
                valorReceita = 0;
                valorDespesa = 0;
            }

            return listaFluxoCaixaViewModel;
        }

        /// <param name="dataMovimentacao">Data da movimentação</param>
        /// <returns>List<FluxoCaixaViewModel></returns>
        public List<FluxoCaixaViewModel> RetornaValoresTotaisPorAno(long contaId, DateTime dataMovimentacao)
        {
            var listaFluxoCaixaViewModel = new List<FluxoCaixaViewModel>();
            var valorDespesa = 0m;
            var valorReceita = 0m;
            var valorInicial = 0m;
            var valorFinal = 0m;
            var qtdDespesas = 0;
            var qtdReceitas = 0;
            DateTime inicioAno = new DateTime(dataMovimentacao.Year, 01, 01);
            // AddMonths clamps the day 31 to the last valid day of the target month and keeps
            // 23:59:59, so i = 1 ends on Feb 28 or 29 and i = 3 ends on Apr 30.
            DateTime fimJaneiro = new DateTime(dataMovimentacao.Year, 01, 31, 23, 59, 59);
            DateTime periodoInicio = inicioAno;
            DateTime periodoFim = fimJaneiro;

            for (int i = 0; i <= 11; i++)
            {
                if (i > 0)
                {
                    periodoInicio = inicioAno.AddMonths(i);
                    // Each bound is computed from January rather than from the previous month, so
                    // clamping in a short month does not shorten the later months.
                    periodoFim = fimJaneiro.AddMonths(i);
                }

                var movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.Conta.Id == contaId
                                                                                    && x.DataPagamento >= periodoInicio
                                                                                    && x.DataPagamento <= periodoFim
                                                                                    && x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago)
                                                                            .OrderBy(x => x.DataPagamento)
                                                                            .ToList();
                if (movimentacoes.Count() > 0)
                {
                    foreach (var movimentacao in movimentacoes)
                    {
                        // Roles are swapped compared with the monthly method: here valorFinal
                        // holds the month's opening balance, and valorInicial carries the closing
                        // balance forward.
                        valorFinal = movimentacoes[0].Saldo;
                        if (movimentacao.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar)
                        {
                            valorDespesa -= movimentacao.ValorFinal;
                            qtdDespesas++;
                        }
                        else
                        {
                            valorReceita += movimentacao.ValorFinal;
                            qtdReceitas++;
                        }
                    }
                }
                else
                {
                    // A month without movements opens with the previous month's closing balance,
                    // or zero for January.
                    valorFinal = valorInicial;
                }

                var saldoFinalDia = valorReceita + valorDespesa + valorFinal;
                valorInicial = saldoFinalDia;

                // The row label is the month name in the current culture, lowercased.
                var mes = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(periodoInicio.Month).ToLower();

                
                var vm = new FluxoCaixaViewModel()
                {
                    DataMovimentacao = mes,
                    QuantidadeDespesas = qtdDespesas,
                    ValorDespesas = valorDespesa,
                    QuantidadeReceitas = qtdReceitas,
                    ValorReceitas = valorReceita,
                    ValorFinal = saldoFinalDia,
                    ValorInicial = valorFinal
                };
                listaFluxoCaixaViewModel.Add(vm);
               
                // Per-month totals reset; the carried balance in valorInicial survives into the
                // next month.
                qtdReceitas = 0;
                qtdDespesas = 0;
                valorReceita = 0;
                valorDespesa = 0;
            }

            return listaFluxoCaixaViewModel;
        }

        public byte[] GerarRelatorioPdf(long contaId, string dataMovimentacao, string tipoData)
        {
            // Parsed with the current culture; text in a format it does not recognize throws
            // FormatException.
            var data = Convert.ToDateTime(dataMovimentacao);
            var movimentacoes = new List<FluxoCaixaViewModel>();

            // These are substring checks; if the text contains both words, the annual rows win
            // because they are built second, and if it contains neither, an empty list reaches the
            // PDF service.
            if (tipoData.Contains("mensal"))
            {
                movimentacoes = RetornaValoresTotaisPorMes(contaId, data);
            }

            if (tipoData.Contains("anual"))
            {
                movimentacoes = RetornaValoresTotaisPorAno(contaId, data);
            }

            // tipoData is forwarded unchanged alongside the rows.
            return _servicoPdf.GerarRelatorioFluxoCaixaPdf(movimentacoes, tipoData);
        }
    }
}
