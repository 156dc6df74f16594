/*
 * Builds an expense-usage report from clinic attendance expense records. The method opens a
 * repository session, filters records by execution date and cancellation status (and optionally by
 * one expense), and groups them by the expense's descriptive fields. It then sums quantity and
 * total value per group into view models.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Data.SqlTypes;


namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoClinicaDespesa : ServicoConsulta<AtendimentoClinicaDespesa>
    {
        public ServicoAtendimentoClinicaDespesa(IRepositorioHelper repositorioHelper)
         : base(repositorioHelper)
        {
        }

        /// <summary>
        /// Both period bounds are inclusive. A null despesaId returns one row per expense group
        /// across all expenses. Otherwise only records of that expense are included.
        /// </summary>
        public List<DespesaUtilizacaoViewModel> RetornaDespesaUtilizacao(DateTime periodoInicio, DateTime periodoFim, long? despesaId)
        {
            // Each query ends in ToList inside this block, so the results are loaded before the
            // session is disposed.
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repo = sessao.GetRepositorioConsulta<AtendimentoClinicaDespesa>();

                if (despesaId != null)
                {
                    // Distinct expenses that share description, code, unit and last purchase price
                    // merge into one row. The first ToList materializes the groups, so the sums
                    // and rounding run in memory. Math.Round defaults to round-half-to-even, so a
                    // summed quantity of 2.5 becomes 2 and 3.5 becomes 4.
                    return repo.Consulta().Where(x => x.DataExecucao >= periodoInicio && x.DataExecucao <= periodoFim && x.Cancelado == false && x.Despesa.Id == despesaId).GroupBy(x => new
                    {
                        Descricao = x.Despesa.Descricao,
                        Codigo = x.Despesa.Codigo,
                        UnidadeMedidaDescricao = x.Despesa.UnidadeMedida.Descricao,
                        ValorUnitarioUltimaCompra = x.Despesa.ValorUnitarioUltimaCompra
                    }).ToList().Select(y => new DespesaUtilizacaoViewModel
                    {
                        Descricao = y.Key.Descricao,
                        Quantidade = (int)Math.Round(y.Sum(z => z.Quantidade), 0),
                        Codigo = y.Key.Codigo,
                        UnidadeMedida = y.Key.UnidadeMedidaDescricao,
                        ValorUnitarioUltimaCompra = y.Key.ValorUnitarioUltimaCompra,
                        ValorTotal = y.Sum(z => z.ValorTotal)
                    }).ToList();
                }
                else
                {
                    // This query is the same as the filtered branch but has no expense condition.
                    return repo.Consulta().Where(x => x.DataExecucao >= periodoInicio && x.DataExecucao <= periodoFim && x.Cancelado == false).GroupBy(x => new
                    {
                        Descricao = x.Despesa.Descricao,
                        Codigo = x.Despesa.Codigo,
                        UnidadeMedidaDescricao = x.Despesa.UnidadeMedida.Descricao,
                        ValorUnitarioUltimaCompra = x.Despesa.ValorUnitarioUltimaCompra
                    }).ToList().Select(y => new DespesaUtilizacaoViewModel
                    {
                        Descricao = y.Key.Descricao,
                        Quantidade = (int)Math.Round(y.Sum(z => z.Quantidade), 0),
                        Codigo = y.Key.Codigo,
                        UnidadeMedida = y.Key.UnidadeMedidaDescricao,
                        ValorUnitarioUltimaCompra = y.Key.ValorUnitarioUltimaCompra,
                        ValorTotal = y.Sum(z => z.ValorTotal)
                    }).ToList();
                }
            }
        }
    }
}
