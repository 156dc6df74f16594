/*
 * Exercises ServicoPdfLgpl's provider-payment and billing generators. Guia and Holerite build one
 * payment slip with two guides, an addition, a tax, a total line and a protocol. Demonstrativo
 * builds a payment statement around a debit list chosen by the caller. Most of these generators
 * return a bool and hand out the bytes through an out parameter, so those tests assert the bool
 * before passing the bytes to Pdf.Mostra. Two tests go further and walk the content-stream
 * operators, checking that text blocks never nest and that no text is placed below a page.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text.pdf;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// The provider's payment documents and the company's billing statement.
    /// </summary>
    public class PrestadorTests
    {
        /// <summary>
        /// A new class instance, and so a new generator, is created for each test.
        /// </summary>
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        public PrestadorTests()
        {
            // Points ApiMapPath at the test image folder before any generator reads it.
            Pdf.PrepararParametros();
        }

        /// <summary>
        /// Builds one guide of the given type and number for the sample beneficiary. Its single
        /// service is charged 30, disallowed 5 and credited 25 (30 - 5), and carries one
        /// disallowance so the analysis report has a glosa to print.
        /// </summary>
        private static ct_guia Guia(string tipo, string numero)
        {
            return new ct_guia
            {
                numeroGuia = numero,
                carteiraBeneficiario = Amostras.NumeroCartao,
                nomeBeneficiario = Amostras.NomeBeneficiario,
                tipoGuia = tipo,
                servicos = new[]
                {
                    new ct_servicoGuia { dataServico = new DateTime(2024, 3, 12), codigo = Amostras.CodigoProcedimento, descricao = "HEMOGRAMATESTE", quantidade = 1, totalCobrado = 30, totalGlosado = 5, totalCredito = 25, totalLiberado = 25, glosas = new[] { new ct_glosaServico { codigoGlosa = "1801", descricaoGlosa = "GLOSATESTE" } } }
                }
            };
        }

        private static ct_holerite Holerite()
        {
            // The figures agree across levels: the protocol presents 60 (two guides at 30),
            // disallows 10 (two at 5) and releases 50. The total line of 48.5 equals 50 minus the
            // 1.5 tax.
            return new ct_holerite
            {
                cnpjCpf = "98765432100",
                banco = "001",
                agencia = "1234",
                conta = "55667",
                dataPagamento = new DateTime(2024, 4, 20),
                dadosProducao = new[] { new ct_producao { guias = new[] { Guia("CONSULTA", "GUIACONS1"), Guia("SADT", "GUIASADT2") } } },
                dadosAcresDesc = new[] { new ct_acresDesc { descricao = "ACRESCIMOTESTE", valor = 10 } },
                dadosImpostos = new[] { new ct_imposto { descricao = "IRRFTESTE", @base = 50, valor = 1.5m } },
                dadosTotais = new[] { new ct_total { descricao = "LIQUIDOTESTE", valor = 48.5m } },
                dadosProtocolos = new[] { new ct_protocolo { nroProtocolo = "PROTO99", nroLote = "LOTE88", dataRecebimento = new DateTime(2024, 3, 20), dataPagamento = new DateTime(2024, 4, 20), valorApresentado = 60, valorGlosado = 10, valorCredito = 50, valorLiberado = 50 } }
            };
        }

        /// <summary>
        /// In summary mode the total line is expected on page 1; in detailed mode, the first guide
        /// number is expected there. Both modes must show the page counter text "1 de".
        /// </summary>
        [Theory]
        [InlineData(false, "LIQUIDOTESTE")]
        [InlineData(true, "GUIACONS1")]
        public void GerarExtratoPagamentoPdf_mostra_prestador_e_totais_ou_antes_as_guias_quando_detalhado(bool detalhado, string valor)
        {
            // pdf is read only after the generator has reported success.
            Assert.True(_servico.GerarExtratoPagamentoPdf(Amostras.ContratadoConvenio(), Holerite(), detalhado, out var pdf));

            Pdf.Mostra(pdf, Amostras.NomeProfissional, valor, "1 de");
        }

        [Fact]
        public void GerarAnalisePagamentoPdf_mostra_as_guias_e_as_glosas()
        {
            Assert.True(_servico.GerarAnalisePagamentoPdf(Amostras.ContratadoConvenio(), Holerite(), out var pdf));

            // Page 1 of the analysis must show the guide number, the patient and the glosa
            // description that come from Guia.
            Pdf.Mostra(pdf, Amostras.NomeProfissional, "GUIACONS1", Amostras.NomeBeneficiario, "GLOSATESTE", "1 de");
        }

        [Fact]
        public void GerarAnalisePagamentoPdf_escreve_os_protocolos_em_blocos_de_texto_fechados()
        {
            Assert.True(_servico.GerarAnalisePagamentoPdf(Amostras.ContratadoConvenio(), Holerite(), out var pdf));

            // No text block (BT) opens inside another, and no text (Tj) is shown outside one.
            var parser = new PdfContentParser(new PrTokeniser(new PdfReader(pdf).GetPageContent(1)));
            var operandos = new List<PdfObject>();
            var dentro = false;
            while (parser.Parse(operandos).Count > 0)
            {
                var operador = operandos[operandos.Count - 1].ToString();
                if (operador == "BT")
                {
                    // A BT while already inside a block means the previous block was never closed.
                    Assert.False(dentro);
                    dentro = true;
                }
                else if (operador == "ET")
                {
                    dentro = false;
                }
                else if (operador == "Tj")
                {
                    // A Tj seen outside any BT/ET pair fails here.
                    Assert.True(dentro);
                }
            }
        }

        [Fact]
        public void GerarComprovanteRetencoesPdf_mostra_prestador_e_retencao()
        {
            // The retention amounts and the date are given as strings, which is how this type's
            // fields take them.
            var holerite = new holeriteRetornoDetalheWS
            {
                retencao = new ct_retencao
                {
                    prestador = new ct_prestadorRetencao { nomePrestador = Amostras.NomeProfissional, cnpjCpf = "98765432100", inscricaoInss = "INSS123" },
                    dadosRetencao = new ct_dadosRetencao { dataInforme = "20/04/2024", valorRemuneracao = "1000.00", valorRetencao = "110.00" }
                }
            };

            Assert.True(_servico.GerarComprovanteRetencoesPdf(Amostras.Convenio(), holerite, out var pdf));

            // OPERADORATESTE does not appear in the retention data, so it must come from the
            // Convenio passed to the generator.
            Pdf.Mostra(pdf, Amostras.NomeProfissional, "INSS123", "OPERADORATESTE");
        }

        /// <summary>Statement DEMO77 with one payment (protocol PROTO99, 50 released) and the given debits.</summary>
        static ctm_demonstrativoPagamento Demonstrativo(ct_descontos[] debitos, decimal totalDebitos) => new ctm_demonstrativoPagamento
        {
            cabecalhoDemonstrativo = new ct_demonstrativoCabecalho { registroANS = "123456", numeroDemonstrativo = "DEMO77", nomeOperadora = "OPERADORATESTE", numeroCNPJ = "11222333000181", dataEmissao = new DateTime(2024, 4, 21) },
            dadosContratado = new ctm_demonstrativoPagamentoDadosContratado { CNES = "1234567", dadosPrestador = new ct_contratadoDados { Item = "PREST001", ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora, nomeContratado = Amostras.NomeProfissional } },
            pagamentos = new[]
            {
                new ctm_demonstrativoPagamentoPagamentosPorData
                {
                    // The totals by date repeat the single protocol's figures: informed 60, glosa
                    // 10, released 50. The net is 50 minus the caller's total debits.
                    dadosPagamento = new ct_pagamentoDados { dataPagamento = new DateTime(2024, 4, 20), formaPagamento = dm_formaPagamento.Item1, banco = "001", agencia = "1234", nrContaCheque = "55667" },
                    dadosResumo = new[] { new ct_dadosResumoDemonstrativo { dataProtocolo = new DateTime(2024, 3, 20), numeroProtocolo = "PROTO99", numeroLote = "LOTE88", valorInformado = 60, valorProcessado = 60, valorLiberado = 50, valorGlosa = 10, valorGlosaSpecified = true } },
                    totaisBrutosPorData = new ctm_demonstrativoPagamentoPagamentosPorDataTotaisBrutosPorData { totalInformadoPorData = 60, totalProcessadoPorData = 60, totaLiberadoPorData = 50, totalGlosaPorData = 10 },
                    debitosCreditosPorData = debitos,
                    totaisLiquidosPorData = new ctm_demonstrativoPagamentoPagamentosPorDataTotaisLiquidosPorData { totalDebitosPorData = totalDebitos, totalCreditosPorData = 0, liquidoPorData = 50 - totalDebitos }
                }
            }
        };

        [Fact]
        public void GerarDemonstrativoPagamentoPdf_mostra_contratado_protocolos_e_debitos()
        {
            // A single debit of 1.5, which makes the net 48.5.
            var demonstrativo = Demonstrativo(new[] { new ct_descontos { indicador = dm_debitoCreditoIndicador.Item1, tipoDebitoCredito = dm_debitoCreditoTipo.Item01, descricaoDbCr = "DEBITOTESTE", valorDbCr = 1.5m } }, 1.5m);

            Assert.True(_servico.GerarDemonstrativoPagamentoPdf(Amostras.ContratadoConvenio(), new[] { demonstrativo }, out var pdf));

            Pdf.Mostra(pdf, "DEMO77", Amostras.NomeProfissional, "PROTO99", "DEBITOTESTE");
        }

        [Fact]
        public void GerarDemonstrativoPagamentoPdf_com_muitos_debitos_mantem_tudo_dentro_da_pagina()
        {
            var debitos = new List<ct_descontos>();
            // Fifteen debits, DEBITOTESTE1 to DEBITOTESTE15, valued 1 to 15.
            for (var i = 1; i <= 15; i++)
                debitos.Add(new ct_descontos { indicador = dm_debitoCreditoIndicador.Item1, tipoDebitoCredito = dm_debitoCreditoTipo.Item01, descricaoDbCr = "DEBITOTESTE" + i, valorDbCr = i });
            // The total passed in is their sum, 15 × 16 / 2 = 120, which makes the net 50 - 120 =
            // -70.
            var demonstrativo = Demonstrativo(debitos.ToArray(), 120);

            Assert.True(_servico.GerarDemonstrativoPagamentoPdf(Amostras.ContratadoConvenio(), new[] { demonstrativo }, out var pdf));
            Pdf.Mostra(pdf, "DEMO77");

            // Every text is placed (Tm) at or above the page bottom, on whichever page it falls.
            var textos = new System.Text.StringBuilder();
            // Every page is checked, since the debit list may run onto a later one.
            for (var pagina = 1; pagina <= Pdf.Paginas(pdf); pagina++)
            {
                var parser = new PdfContentParser(new PrTokeniser(new PdfReader(pdf).GetPageContent(pagina)));
                var operandos = new List<PdfObject>();
                while (parser.Parse(operandos).Count > 0)
                {
                    // Tm takes six matrix operands, and the sixth (index 5) is the vertical
                    // translation. A negative value would place the text below the page's bottom
                    // edge.
                    if (operandos[operandos.Count - 1].ToString() == "Tm")
                        Assert.True(((PdfNumber)operandos[5]).FloatValue >= 0, "texto abaixo da página " + pagina);
                }
                textos.Append(Pdf.Conteudo(pdf, pagina));
            }
            Assert.Contains("DEBITOTESTE15", textos.ToString());
            // Both the last debit and the field label must appear on some page; the label is
            // matched by its prefix only.
            Assert.Contains("43 - Observa", textos.ToString());
        }

        [Fact]
        public void GerarDemonstrativoCobrancaPdf_mostra_contratante_faturas_e_beneficiarios()
        {
            // The billing data comes as ready-formatted strings, including amounts such as
            // "350,00" and dates as dd/MM/yyyy.
            var cobranca = new DadosCobranca
            {
                NomeContratante = "EMPRESATESTE",
                CpfCnpj = "11222333000181",
                Faturas = new[] { new FaturaCobranca { Numero = "FAT123", DataVencimento = "10/04/2024", ValorTotal = "350,00" } },
                TotaisContratante = new[] { new TotalContratante { Tipo = "MENSALIDADE", Valor = "350,00" } },
                Beneficiarios = new[]
                {
                    new BeneficiarioCobranca
                    {
                        NumeroCartao = Amostras.NumeroCartao, NomeBeneficiario = Amostras.NomeBeneficiario, Tipo = "TITULAR", DataCadastro = "01/01/2020", DataNascimento = "17/05/1980", NomePlano = "PLANOTESTE", Acomodacao = "APARTAMENTO",
                        ReceitasDespesas = new[] { new ReceitaDespesa { Tipo = "R", Descricao = "MENSALIDADETESTE", Valor = "300,00" } },
                        Guias = new[] { new GuiaCobranca { NumeroGuia = "GUIACOB1", DataEvento = "12/03/2024", Codigo = Amostras.CodigoProcedimento, Descricao = "HEMOGRAMATESTE", Tipo = "D", Prestador = "PRESTADORTESTE", Valor = "50,00" } }
                    }
                }
            };

            // This generator returns the bytes directly, unlike the payment generators above.
            var pdf = _servico.GerarDemonstrativoCobrancaPdf(cobranca, Amostras.Convenio());

            Pdf.Mostra(pdf, "EMPRESATESTE", "FAT123", Amostras.NomeBeneficiario, "1 de");
        }
    }
}
