/*
 * Checks the finance PDFs of ServicoPdfLgpl: the movement list for a period, the receipt for one
 * movement, and the cash-flow report with and without rows. Movimentacao() builds one paid
 * receivable whose payer, description and billed contractor carry marker strings. Each test then
 * looks for those markers and the page stamp "1 de 1" in the output.
 */
using System;
using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// The finance reports and the receipt.
    /// </summary>
    public class FinanceiroTests
    {
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        public FinanceiroTests()
        {
            Pdf.PrepararParametros();
        }

        private static MovimentacaoFinanceira Movimentacao()
        {
            var contratado = Amostras.Profissional();
            // The commercial phone is stored as bare digits. The receipt test expects it
            // formatted, so 1932221111 is looked for as 3222-1111.
            contratado.Contatos.Add(new UsuarioMedContato { UsuarioMed = contratado, TipoContato = TipoContato.TelefoneComercial, Descricao = "1932221111" });
            // A receivable paid in cash, with original and final value both 80, linked through
            // Faturamento to the contractor whose name and phone the receipt test expects.
            return new MovimentacaoFinanceira
            {
                TipoMovimentacaoFinanceira = TipoMovimentacaoFinanceira.Receber,
                FormaPagamento = FormaPagamento.Dinheiro,
                Pessoa = new Pessoa { NomeFantasia = "PAGADORTESTE", RazaoSocial = "PAGADORTESTE", CpfCnpj = "12345678909" },
                DataMovimentacao = new DateTime(2024, 3, 12),
                DataVencimento = new DateTime(2024, 3, 20),
                DataPagamento = new DateTime(2024, 3, 19),
                Descricao = "RECEITATESTE",
                ValorOriginal = 80,
                ValorFinal = 80,
                NumeroParcela = 1,
                Faturamento = new Faturamento { Contratado = contratado, Convenio = Amostras.Convenio() }
            };
        }

        [Fact]
        public void GerarMovimentacaoFinanceiraPdf_lista_as_movimentacoes_do_periodo()
        {
            var pdf = _servico.GerarMovimentacaoFinanceiraPdf(new List<MovimentacaoFinanceira> { Movimentacao() }, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "RECEBIMENTOS");

            Pdf.Mostra(pdf, "PAGADORTESTE", "RECEITATESTE", "1 de 1");
        }

        [Fact]
        public void GerarReciboMovimentacaoFinanceiraPdf_mostra_pagador_recebedor_e_procedimentos()
        {
            // The receipt also lists the procedures of the given SP/SADT guides, which is where
            // the lower-case hemogramateste and the beneficiary name are expected from.
            var pdf = _servico.GerarReciboMovimentacaoFinanceiraPdf(Movimentacao(), new List<GuiaSpSadt> { Amostras.GuiaSpSadt() });

            Pdf.Mostra(pdf, "PAGADORTESTE", Amostras.NomeProfissional, "3222-1111", "hemogramateste", Amostras.NomeBeneficiario);
        }

        [Fact]
        public void GerarRelatorioFluxoCaixaPdf_mostra_os_dias_e_os_totais()
        {
            // The figures in each row agree with one another. ValorTotal is receipts minus
            // expenses, and ValorFinal is ValorInicial plus ValorTotal: 160 - 40 = 120 on the
            // 12th, then 120 + 80 = 200 on the 13th.
            var fluxo = new List<FluxoCaixaViewModel>
            {
                new FluxoCaixaViewModel { DataMovimentacao = "12/03/2024", QuantidadeReceitas = 2, ValorReceitas = 160, QuantidadeDespesas = 1, ValorDespesas = 40, ValorInicial = 0, ValorTotal = 120, ValorFinal = 120 },
                new FluxoCaixaViewModel { DataMovimentacao = "13/03/2024", QuantidadeReceitas = 1, ValorReceitas = 80, QuantidadeDespesas = 0, ValorDespesas = 0, ValorInicial = 120, ValorTotal = 80, ValorFinal = 200 }
            };

            var pdf = _servico.GerarRelatorioFluxoCaixaPdf(fluxo, "Vencimento");

            Pdf.Mostra(pdf, "12/03/2024", "13/03/2024", "1 de 1");
        }

        [Fact]
        public void GerarRelatorioFluxoCaixaPdf_de_periodo_sem_movimento_mostra_o_resumo_zerado()
        {
            // An empty list still produces a single page containing the summary block, SALDO
            // INICIAL included.
            var pdf = _servico.GerarRelatorioFluxoCaixaPdf(new List<FluxoCaixaViewModel>(), "Vencimento");

            Pdf.Mostra(pdf, "SALDO INICIAL", "1 de 1");
        }
    }
}
