/*
 * Builds revenue and expense figures for a financial dashboard from MovimentacaoFinanceira
 * records. Each public method opens a session through the repository of the injected
 * ServicoMovimentacaoFinanceira, filters movements by date window and account, groups them by
 * TipoMovimentacaoFinanceira and sums ValorFinal per group. GeraReceitaDespesa then takes the
 * Receber and Pagar totals out of those groups and supplies zero-valued entries when a type is
 * absent, so every method can subtract despesa from receita without null checks. Two methods
 * report on one given period, and two walk the twelve whole months before the current one,
 * returning one entry per month.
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
    public class ServicoDashboardFinanceiro
    {

        #region Construtor
        /// <summary>
        /// Used only for its Repositorio, from which every public method opens its own session.
        /// </summary>
        private readonly ServicoMovimentacaoFinanceira _servicoMovimentacaoFinanceira;

        public ServicoDashboardFinanceiro(ServicoMovimentacaoFinanceira servicoMovimentacaoFinanceira)
        {
            _servicoMovimentacaoFinanceira = servicoMovimentacaoFinanceira;
        }

        #endregion

        #region métodos publicos

            #region Dashboard
            /// <summary>
            /// Returns three entries in a fixed order: receita, despesa, then the profit margin as
            /// a percentage. Only movements with a DataPagamento whose DataMovimentacao lies
            /// between periodoInicio and periodoFim, both inclusive, are counted.
            /// </summary>
            public List<EstatisticaFinanceiroViewModel> RetornaEstatisticaReceitaDespesa(long? contaId, DateTime periodoInicio, DateTime periodoFim)
            {
                var listaEstatisticas = new List<EstatisticaFinanceiroViewModel>();
                using (var session = _servicoMovimentacaoFinanceira.Repositorio.AbrirSessao())
                {
                    // A null contaId keeps every movement whose Conta.Id is zero or greater;
                    // otherwise only movements of that account are kept. ToList runs the query
                    // while the session is still open, before the using block disposes it.
                    var results = session.GetRepositorioConsulta<MovimentacaoFinanceira>().Consulta()
                             .Where(x => x.DataPagamento != null && x.DataMovimentacao >= periodoInicio && x.DataMovimentacao <= periodoFim && (contaId == null ? x.Conta.Id >= 0 : x.Conta.Id == contaId))
                             .GroupBy(x => x.TipoMovimentacaoFinanceira)
                             .Select(result => new EstatisticaFinanceiroViewModel
                             {
                                 TipoMovimentacaoFinanceira = result.Key,
                                 Descricao = result.Key == TipoMovimentacaoFinanceira.Pagar ? "Despesas" : "Receitas",
                                 Valor = result.Sum(y => y.ValorFinal)
                             }).ToList();



                    // Selection is by type, so the order of the groups from the query does not
                    // matter; the indexes 0 and 1 used below rely on receita being added before
                    // despesa.
                    GeraReceitaDespesa(results, out EstatisticaFinanceiroViewModel receita, out EstatisticaFinanceiroViewModel despesa);
                    listaEstatisticas.Add(receita);
                    listaEstatisticas.Add(despesa);

                    // The margin is receita minus despesa, divided by receita, times 100: receita
                    // 1000 and despesa 750 give 250 / 1000 * 100 = 25.
                    var margemLucro = new EstatisticaFinanceiroViewModel()
                    {
                        Descricao = "Margem de Lucro %",
                        Valor = (listaEstatisticas[0].Valor - listaEstatisticas[1].Valor).DivideDecimal(listaEstatisticas[0].Valor) * 100,
                    };
                    listaEstatisticas.Add(margemLucro);


                }
                return listaEstatisticas;

            }
            /// <summary>
            /// Uses the same filter and grouping as RetornaEstatisticaReceitaDespesa, but the third
            /// entry is the absolute profit instead of a percentage.
            /// </summary>
            public  List<EstatisticaFinanceiroViewModel> RetornaEstatisticaValor(long? contaId, DateTime periodoInicio, DateTime periodoFim)
            {
                var listaEstatisticas = new List<EstatisticaFinanceiroViewModel>();
                using (var session = _servicoMovimentacaoFinanceira.Repositorio.AbrirSessao())
                {
                    var results = session.GetRepositorioConsulta<MovimentacaoFinanceira>().Consulta()
                            .Where(x => x.DataPagamento != null && x.DataMovimentacao >= periodoInicio && x.DataMovimentacao <= periodoFim && (contaId == null ? x.Conta.Id >= 0 : x.Conta.Id == contaId))
                            .GroupBy(x => x.TipoMovimentacaoFinanceira)
                            .OrderByDescending(result => result.Key)
                            .Select(result => new EstatisticaFinanceiroViewModel
                            {
                                TipoMovimentacaoFinanceira = result.Key,
                                Descricao = result.First().TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar ? "Despesas" : "Receitas",
                                Valor = result.Sum(y => y.ValorFinal)
                            }).ToList();

                    GeraReceitaDespesa(results, out EstatisticaFinanceiroViewModel receita, out EstatisticaFinanceiroViewModel despesa);
                    listaEstatisticas.Add(receita);
                    listaEstatisticas.Add(despesa);

                    // Receita 1000 and despesa 750 give Lucro 250; a period with no paid receita
                    // yields a negative value, because the placeholder receita is zero.
                    var lucro = new EstatisticaFinanceiroViewModel()
                    {
                        Descricao = "Lucro",
                        Valor = listaEstatisticas[0].Valor - listaEstatisticas[1].Valor,
                    };
                    listaEstatisticas.Add(lucro);
                }

                return listaEstatisticas;

            }

            /// <summary>
            /// Returns twelve entries, one per month, each holding the paid receita minus the paid
            /// despesa of that month.
            /// </summary>
            public List<EstatisticaFinanceiroViewModel> RetornaEstatisticaSaldoMensal(long? contaId)
            {
                var listaEstatisticas = new List<EstatisticaFinanceiroViewModel>();
                DateTime inicio;
                DateTime fim;
                using (var session = _servicoMovimentacaoFinanceira.Repositorio.AbrirSessao())
                {
                    var query = session.GetRepositorioConsulta<MovimentacaoFinanceira>();
                    var beginDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    var endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTimeTools.LastDayOfMonth(DateTime.Now.Month, DateTime.Now.Year).Day, 23, 59, 59);

                    // Both bounds move back twelve months, so with current month M the loop covers
                    // M-12 through M-1 and the current month is never included.
                    beginDate = beginDate.AddMonths(-12);
                    endDate = endDate.AddMonths(-12);
                    inicio = beginDate;
                    fim = endDate;

                    for (int i = 0; i < 12; i++)
                    {
                        // DateTime.AddMonths keeps the day number and only clamps it in shorter
                        // months, so an end on the 30th moved into a 31-day month would miss its
                        // last day; the end is therefore re-anchored on that month's last day.
                        if (i != 0)
                        {
                            inicio = beginDate.AddMonths(i);
                            fim = endDate.AddMonths(i);
                            fim = DateTimeTools.LastDayOfMonth(fim.Month, fim.Year).EndOfDay();
                        }

                        // The lambda captures inicio and fim, which are declared outside the loop;
                        // ToList executes the query within this iteration, so each query sees its
                        // own window.
                        var results = query.Consulta()
                             .Where(x => x.DataMovimentacao >= inicio && x.DataMovimentacao <= fim && x.DataPagamento != null && (contaId == null ? x.Conta.Id >= 0 : x.Conta.Id == contaId))
                             .GroupBy(x => x.TipoMovimentacaoFinanceira)
                             .OrderByDescending(result => result.Key)
                             .Select(tipoMovimentacaoFinanceira => new EstatisticaFinanceiroViewModel
                             {
                                 TipoMovimentacaoFinanceira = tipoMovimentacaoFinanceira.First().TipoMovimentacaoFinanceira,
                                 Valor = tipoMovimentacaoFinanceira.Sum(y => y.ValorFinal)
                             }).ToList();

                        GeraReceitaDespesa(results, out EstatisticaFinanceiroViewModel receita, out EstatisticaFinanceiroViewModel despesa);

                        // Mes is built without zero padding, so the third month of a year reads as
                        // year-3-01; a month with no paid movements gets Valor 0 from the
                        // placeholders.
                        var estatistica = new EstatisticaFinanceiroViewModel()
                        {
                            Mes = inicio.Year + "-" + inicio.Month.ToString() + "-01",
                            Valor = receita.Valor - despesa.Valor,
                        };

                        listaEstatisticas.Add(estatistica);

                    }
                }
                
                return listaEstatisticas;
            }

            /// <summary>
            /// Uses the same twelve-month window as RetornaEstatisticaSaldoMensal, but the filter
            /// has no DataPagamento condition, so unpaid movements count too. Receita and despesa
            /// are reported separately as well as their difference.
            /// </summary>
            public List<EstatisticaFinanceiroViewModel> RetornaEstatisticaMensalReceitasXDespesas(long? contaId)
            {
                var listaEstatisticas = new List<EstatisticaFinanceiroViewModel>();
                DateTime inicio;
                DateTime fim;
                using (var session = _servicoMovimentacaoFinanceira.Repositorio.AbrirSessao())
                {
                    var query = session.GetRepositorioConsulta<MovimentacaoFinanceira>();
                    var beginDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    var endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTimeTools.LastDayOfMonth(DateTime.Now.Month, DateTime.Now.Year).Day, 23, 59, 59);
                    beginDate = beginDate.AddMonths(-12);
                    endDate = endDate.AddMonths(-12);
                    inicio = beginDate;
                    fim = endDate;

                    for (int i = 0; i < 12; i++)
                    {
                        if (i != 0)
                        {
                            inicio = beginDate.AddMonths(i);
                            fim = endDate.AddMonths(i);
                            fim = DateTimeTools.LastDayOfMonth(fim.Month, fim.Year).EndOfDay();
                        }
                        var results = query.Consulta()
                            .Where(x => x.DataMovimentacao >= inicio && x.DataMovimentacao <= fim && (contaId == null ? x.Conta.Id >= 0 : x.Conta.Id == contaId))
                            .GroupBy(x => x.TipoMovimentacaoFinanceira)
                            .OrderByDescending(result => result.Key)
                            .Select(tipoMovimentacaoFinanceira => new EstatisticaFinanceiroViewModel
                            {
                                TipoMovimentacaoFinanceira = tipoMovimentacaoFinanceira.First().TipoMovimentacaoFinanceira,
                                Valor = tipoMovimentacaoFinanceira.Sum(y => y.ValorFinal)
                            }).ToList();

                        GeraReceitaDespesa(results, out EstatisticaFinanceiroViewModel receita, out EstatisticaFinanceiroViewModel despesa);

                        // ValorDespesas carries the expense total as a negative number: receita
                        // 500 and despesa 200 give ValorReceitas 500, ValorDespesas -200 and Valor
                        // 300.
                        var estatistica = new EstatisticaFinanceiroViewModel()
                        {
                            Mes = inicio.Year + "-" + inicio.Month.ToString() + "-01",
                            ValorReceitas = receita.Valor,
                            ValorDespesas = 0 - despesa.Valor,
                            Valor = receita.Valor - despesa.Valor,
                        };

                        listaEstatisticas.Add(estatistica);
                    }
                }

               

                return listaEstatisticas;
            }

        #endregion

        #endregion

        /// <summary>
        /// Because every caller builds results by grouping on type, each type appears at most once
        /// and FirstOrDefault finds that single group; types other than Receber and Pagar are
        /// ignored.
        /// </summary>
        private void GeraReceitaDespesa(List<EstatisticaFinanceiroViewModel> results, out EstatisticaFinanceiroViewModel receita, out EstatisticaFinanceiroViewModel despesa)
        {
            receita = results.FirstOrDefault(x => x.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Receber);

            // The placeholders set only Descricao and Valor, leaving TipoMovimentacaoFinanceira
            // unset, and let callers subtract values without checking for null.
            if (receita == null)
                receita = new EstatisticaFinanceiroViewModel()
                {
                    Descricao = "Receitas",
                    Valor = 0
                };

            despesa = results.FirstOrDefault(x => x.TipoMovimentacaoFinanceira == TipoMovimentacaoFinanceira.Pagar);

            if (despesa == null)
                despesa = new EstatisticaFinanceiroViewModel()
                {
                    Descricao = "Despesas",
                    Valor = 0
                };
        }
    }
}
