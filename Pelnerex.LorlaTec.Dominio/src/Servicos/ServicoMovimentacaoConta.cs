/*
 * Builds account statement rows from the paid financial movements of one account, either for a
 * single day or for every day of a month. Both methods choose a query by tipoMovimentacao: 0 for
 * Pagar only, 1 for Receber only and 2 for both. Each movement is mapped to a
 * MovimentacaoContaViewModel with a signed amount and the account balance before and after it. The
 * monthly method repeats the one-day query once per calendar day, and both methods return the rows
 * ordered by payment date.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoMovimentacaoConta
    {
        private readonly ServicoMovimentacaoFinanceira _servicoMovimentacaoFinanceira;
        private readonly ServicoConta _servicoConta;

        public ServicoMovimentacaoConta(ServicoMovimentacaoFinanceira servicoMovimentacaoFinanceira, ServicoConta servicoConta)
        {
            _servicoMovimentacaoFinanceira = servicoMovimentacaoFinanceira;
            _servicoConta = servicoConta;
        }

        /// <summary>
        /// Returns the paid movements of the account whose DataPagamento falls on the calendar day
        /// of periodo.
        /// </summary>
        public IOrderedEnumerable<MovimentacaoContaViewModel> RetornaMovimentacaoContaDiario(long contaId, DateTime periodo, int tipoMovimentacao)
        {
            var conta = _servicoConta.Retorna(contaId);
            // Drops the time part of periodo, so a periodo at 14:30 starts the window at 00:00:00
            // of that day.
            var periodoInicio = new DateTime(periodo.Year, periodo.Month, periodo.Day);
            // The window's upper bound is 23:59:59 of the same day and is inclusive in the queries
            // below.
            var periodoFim = new DateTime(periodo.Year, periodo.Month, periodoInicio.Day, 23, 59, 59);

            var movimentacoes = new List<MovimentacaoFinanceira>();
            var movimentacoesContaViewModel = new List<MovimentacaoContaViewModel>();
            // Any tipoMovimentacao other than 0, 1 or 2 leaves movimentacoes as the empty list, so
            // the daily result is empty.
            switch (tipoMovimentacao)
            {
                case 0:
                    movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago
                                            && x.Conta == conta && x.DataPagamento >= periodoInicio && x.DataPagamento <= periodoFim
                                            && x.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar);
                    break;
                case 1:
                    movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago
                                            && x.Conta == conta && x.DataPagamento >= periodoInicio && x.DataPagamento <= periodoFim
                                            && x.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Receber);
                    break;
                case 2:
                    movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago
                                            && x.Conta == conta && x.DataPagamento >= periodoInicio && x.DataPagamento <= periodoFim);
                    break;
            }



            foreach (var item in movimentacoes)
            {
                // Pagar movements become negative amounts. A Pagar with ValorFinal 150 gives Valor
                // -150, while a Receber of 150 stays 150.
                var valor = item.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar ? -item.ValorFinal : item.ValorFinal;
                // Saldo is the balance before the movement. With Saldo 1000, a Pagar of 150 ends
                // at 850 and a Receber of 150 ends at 1150.
                var valorFinalConta = item.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar ? (item.Saldo - item.ValorFinal) : (item.Saldo + item.ValorFinal);
                // Pessoa and ResponsavelMovimentacao are read directly, so every movement returned
                // by the query needs both of them set.
                var movimentacao = new MovimentacaoContaViewModel
                {
                    Id = item.Id,
                    Conta = conta,
                    DataPagamento = item.DataPagamento,
                    Pessoa = item.Pessoa.NomeFantasia,
                    TipoMovimentacaoFinanceira = item.TipoMovimentacaoFinanceira,
                    Valor = valor,
                    ValorInicialConta = item.Saldo,
                    ValorFinalConta = valorFinalConta,
                    ResponsavelMovimentacao = item.ResponsavelMovimentacao.Nome
                };

                movimentacoesContaViewModel.Add(movimentacao);
            }


            // Sorting happens after mapping, as an OrderBy over the list built above.
            return movimentacoesContaViewModel.OrderBy(x => x.DataPagamento);
        }

        /// <summary>
        /// Walks every day of periodo's month and runs the same one-day query for each day,
        /// gathering all rows into one list.
        /// </summary>
        public IOrderedEnumerable<MovimentacaoContaViewModel> RetornaMovimentacaoContaMensal(long contaId, DateTime periodo, int tipoMovimentacao)
        {
            var conta = _servicoConta.Retorna(contaId);

            var inicioMes = new DateTime(periodo.Year, periodo.Month, 1);
            // fim starts at 23:59:59 on day 1; with inicio it forms a one-day window that is
            // shifted forward one day per iteration.
            var fimMes = new DateTime(periodo.Year, periodo.Month, 1, 23, 59, 59);

            var inicio = inicioMes;
            var fim = fimMes;

            // Number of days in the month from DateTimeTools.LastDayOfMonth. For a 30-day month
            // the loop runs 30 times, making 30 queries.
            var ultimoDiaDoMes = DateTimeTools.LastDayOfMonth(inicioMes.Month, inicioMes.Year).Day;


            List<MovimentacaoFinanceira> movimentacoes = null;
            var movimentacoesContaViewModel = new List<MovimentacaoContaViewModel>();

            for (int i = 1; i <= ultimoDiaDoMes; i++)
            {
                // The first iteration keeps day 1; each later iteration moves both bounds forward
                // by one day, so iteration i covers day i.
                if (i > 1)
                {
                    inicio = inicio.AddDays(1);
                    fim = fim.AddDays(1);
                }

                // The lambdas capture inicio and fim, which change on every iteration. Because
                // Consulta returns a List, each query is run within its own iteration, using that
                // day's bounds.
                switch (tipoMovimentacao)
                {
                    case 0:
                        movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago
                                           && x.Conta == conta && x.DataPagamento >= inicio && x.DataPagamento <= fim
                                           && x.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar);
                        break;
                    case 1:
                        movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago
                                                                      && x.Conta == conta && x.DataPagamento >= inicio && x.DataPagamento <= fim
                                                                      && x.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Receber);
                        break;
                    case 2:
                        movimentacoes = _servicoMovimentacaoFinanceira.Consulta(x => x.StatusMovimentacaoFinanceira == StatusMovimentacaoFinanceira.Pago
                                                                      && x.Conta == conta && x.DataPagamento >= inicio && x.DataPagamento <= fim);
                        break;
                }

                foreach (var item in movimentacoes)
                {
                    // Despite its name, this value is the balance after the movement (Saldo minus
                    // or plus ValorFinal). It is assigned to ValorFinalConta below, the same rule
                    // the daily method uses.
                    var valorInicialConta = item.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar ? (item.Saldo - item.ValorFinal) : (item.Saldo + item.ValorFinal);
                    var valor = item.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar ? -item.ValorFinal : item.ValorFinal;
                    var movimentacao = new MovimentacaoContaViewModel
                    {
                        Id = item.Id,
                        Conta = conta,
                        DataPagamento = item.DataPagamento,
                        Pessoa = item.Pessoa.NomeFantasia,
                        TipoMovimentacaoFinanceira = item.TipoMovimentacaoFinanceira,
                        Valor = valor,
                        ValorInicialConta = item.Saldo,
                        ValorFinalConta = valorInicialConta,
                        ResponsavelMovimentacao = item.ResponsavelMovimentacao.Nome
                    };

                    movimentacoesContaViewModel.Add(movimentacao);
                }
            }

            // Rows are gathered day by day; OrderBy then sorts them by the actual DataPagamento
            // across the whole month.
            return movimentacoesContaViewModel.OrderBy(x => x.DataPagamento);
        }
    }
}
