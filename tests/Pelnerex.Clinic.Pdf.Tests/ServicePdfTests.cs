/*
 * Checks the PDFs that ServicePdf generates by reading them back through Pdf.Abre and asserting
 * page counts, page text, page sizes and the document title. Each test builds its input from
 * Amostra or from local data, calls one Gerar method and inspects the bytes. The error cases
 * tested here come back as a PDF titled "Error" rather than as an exception, so tests that expect
 * a real document call NaoEErro first. The constructor fixes the culture to pt-BR, and xUnit
 * builds a new instance per test, so tests that change _amostra stay independent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Model.View;
using Xunit;

namespace Pelnerex.Clinic.Pdf.Tests
{
    public class ServicePdfTests
    {
        /// <summary>
        /// One ServicePdf per test instance; the concurrency test calls this same instance from
        /// many threads at once.
        /// </summary>
        private readonly ServicePdf _service = new ServicePdf();
        /// <summary>
        /// Several tests change this sample before generating; that is harmless only because each
        /// test gets a fresh instance.
        /// </summary>
        private readonly Amostra _amostra = new Amostra();

        public ServicePdfTests()
        {
            // The expected texts use pt-BR separators, such as "R$ 1.660,00" and "2,00"; they
            // match only while ServicePdf formats with the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// The error PDF of PdfUtil.GerarPdf(Exception) carries the title "Error" and only the message.
        /// </summary>
        private static void NaoEErro(Pdf pdf)
        {
            // Fails on an error PDF with a clear reason, before any assertion on missing text.
            Assert.NotEqual("Error", pdf.Titulo);
        }

        [Fact]
        public void GuiaSpSadt_traz_o_paciente_o_numero_da_guia_e_a_paginacao()
        {
            var guia = _amostra.GuiaSpSadt();

            // The bytes come back both as the result and through saida; the next line requires the
            // two to be equal.
            var bytes = _service.GerarGuiaSpSadtPdf(guia, _amostra.Equipe(guia), Amostra.Logo(), out var saida);

            Assert.Equal(bytes, saida);
            var pdf = Pdf.Abre(bytes, "GuiaSpSadt");
            NaoEErro(pdf);
            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("SADT-000321", pdf.Texto);
            Assert.Contains("Maria Aparecida da Silva", pdf.Texto);
            Assert.Contains("0 001 2345678901234", pdf.Texto);
            Assert.Contains("Hemograma com contagem de plaquetas", pdf.Texto);
            Assert.Contains("1 de 1", pdf.Texto);
        }

        /// <summary>
        /// Pages follow ceil(procedures / 5): 5 gives 1, 6 gives 2, and 11 gives 3 (two full pages
        /// plus one procedure left over).
        /// </summary>
        [Theory]
        [InlineData(5, 1)]
        [InlineData(6, 2)]
        [InlineData(11, 3)]
        public void GuiaSpSadt_tem_uma_pagina_por_cinco_procedimentos(int procedimentos, int paginas)
        {
            var guia = _amostra.GuiaSpSadt(procedimentos);

            // A null team and an empty logo are accepted; only the paging is checked.
            var pdf = Pdf.Abre(_service.GerarGuiaSpSadtPdf(guia, null, new byte[0], out _), "GuiaSpSadt" + procedimentos);

            NaoEErro(pdf);
            Assert.Equal(paginas, pdf.Paginas);
            // The last page carries the stamp "n de n", for example "3 de 3" for 11 procedures.
            Assert.Contains($"{paginas} de {paginas}", pdf.Textos.Last());
        }

        [Fact]
        public void GuiaSpSadt_com_despesas_acrescenta_a_guia_de_outras_despesas()
        {
            var guia = _amostra.GuiaSpSadt();
            // The second requested procedure becomes a materials expense and its executed
            // counterpart gets quantity 2, next to one extra expense of quantity 2 on the
            // attendance; together they make the other-expenses guide appear as page 2.
            var material = guia.ProcedimentosSolicitados[1];
            material.TipoDespesa = TipoDespesa.Materiais;
            guia.ProcedimentosExecutados[1].QuantidadeExecutada = 2;
            _amostra.Atendimento.Despesas.Add(new AtendimentoDespesa { Atendimento = _amostra.Atendimento, Quantidade = 2 });

            var pdf = Pdf.Abre(_service.GerarGuiaSpSadtPdf(guia, null, Amostra.Logo(), out _), "GuiaSpSadtDespesas");

            NaoEErro(pdf);
            Assert.Equal(2, pdf.Paginas);
            Assert.Contains("Hemograma com contagem de plaquetas", pdf.Textos[0]);
            Assert.Contains("40302040", pdf.Textos[1]);
            Assert.Contains("2,00", pdf.Textos[1]);
            // The quantity 2 must print as "2,00"; "2,000" would mean a three-decimal format was
            // used.
            Assert.DoesNotContain("2,000", pdf.Textos[1]);
            Assert.Contains("2 de 2", pdf.Textos[1]);
        }

        [Fact]
        public void GuiaSpSadt_de_atendimento_sem_convenio_da_o_pdf_de_erro()
        {
            var guia = _amostra.GuiaSpSadt();
            // Without an insurer, generation yields a PDF titled "Error" that carries the message.
            guia.Atendimento.Convenio = null;

            var pdf = Pdf.Abre(_service.GerarGuiaSpSadtPdf(guia, null, new byte[0], out _), "GuiaSpSadtErro");

            Assert.Equal("Error", pdf.Titulo);
            Assert.Contains("ATENDIMENTO NÃO POSSUI CONVÊNIO", pdf.Texto);
        }

        /// <summary>
        /// Without an expense the request is one page; with one, a landscape expenses sheet is
        /// appended and the paging counts both pages.
        /// </summary>
        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 2)]
        public void SolicitacaoInternacao_junta_as_paginas_de_todas_as_partes(bool comDespesa, int paginas)
        {
            var guia = _amostra.GuiaInternacao(comDespesa);

            var bytes = _service.GerarSolicitacaoInternacaoPdf(guia, Amostra.Logo(), out var saida);

            Assert.Equal(bytes, saida);
            var pdf = Pdf.Abre(bytes, "SolicitacaoInternacao" + paginas);
            Assert.Equal(paginas, pdf.Paginas);
            Assert.Contains("INT-000777", pdf.Textos[0]);
            Assert.Contains("Maria Aparecida da Silva", pdf.Textos[0]);
            Assert.Contains("Hemograma", pdf.Textos[0]);
            Assert.Contains($"{paginas} de {paginas}", pdf.Textos.Last());
            if (comDespesa)
            {
                // The expenses sheet is landscape and lists the expense item.
                Assert.True(pdf.Tamanhos[1][0] > pdf.Tamanhos[1][1]);
                Assert.Contains("Glicose", pdf.Textos[1]);
            }
        }

        [Fact]
        public void GerarPaginacao_carimba_n_de_total_em_cada_pagina()
        {
            // Six procedures give a two-page guide by the five-per-page rule; GerarPaginacao then
            // stamps those bytes and must number each page on its own.
            var duasPaginas = _service.GerarGuiaSpSadtPdf(_amostra.GuiaSpSadt(6), null, new byte[0], out _);

            var pdf = Pdf.Abre(_service.GerarPaginacao(duasPaginas), "Paginacao");

            Assert.Equal(2, pdf.Paginas);
            Assert.Contains("1 de 2", pdf.Textos[0]);
            Assert.Contains("2 de 2", pdf.Textos[1]);
        }

        [Fact]
        public void ImpressaoProntuarios_traz_secoes_perguntas_e_respostas()
        {
            var secao = new AtendimentoSecaoProntuario { Atendimento = _amostra.Atendimento, Descricao = "Anamnese" };
            // Adds a question to the first section; configuracao carries the semicolon-separated
            // options for radio and select types.
            void Pergunta(TipoRespostaProntuario tipo, string descricao, string resposta, string configuracao = null) =>
                secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, TipoRespostaProntuario = tipo, Descricao = descricao, Resposta = resposta, TipoRespostaProntuarioConfiguracao = configuracao });
            Pergunta(TipoRespostaProntuario.Texto, "Queixa principal", "Dor de cabeça há três dias");
            Pergunta(TipoRespostaProntuario.TextArea, "História da doença", "Começou após viagem longa, sem febre.");
            Pergunta(TipoRespostaProntuario.Date, "Data do início", "07/03/2026");
            Pergunta(TipoRespostaProntuario.Integer, "Intensidade (0 a 10)", "7");
            Pergunta(TipoRespostaProntuario.ToggleButton, "Fumante", "false");
            // The answer is O+, yet page 1 is checked for "AB+": the radio prints every option
            // from the configuration, not only the answer.
            Pergunta(TipoRespostaProntuario.RadioButton, "Tipo sanguíneo", "O+", "A+;B+;AB+;O+");
            // An empty section still gets its own page with its title, hence two pages for two
            // sections.
            var segunda = new AtendimentoSecaoProntuario { Atendimento = _amostra.Atendimento, Descricao = "Exame físico", Perguntas = new List<AtendimentoSecaoPergunta>() };

            var pdf = Pdf.Abre(_service.GerarImpressaoProntuariosPdf(new List<AtendimentoSecaoProntuario> { secao, segunda }, _amostra.Atendimento), "ImpressaoProntuarios");

            Assert.Equal(2, pdf.Paginas);
            // Section titles come out upper-cased: "Anamnese" is looked for as "ANAMNESE".
            Assert.Contains("ANAMNESE", pdf.Textos[0]);
            Assert.Contains("NOME COMPLETO: Maria Aparecida da Silva", pdf.Textos[0]);
            Assert.Contains("Dor de cabeça há três dias", pdf.Textos[0]);
            Assert.Contains("Começou após viagem longa, sem febre.", pdf.Textos[0]);
            Assert.Contains("07/03/2026", pdf.Textos[0]);
            Assert.Contains("AB+", pdf.Textos[0]);
            Assert.Contains("EXAME FÍSICO", pdf.Textos[1]);
        }

        [Fact]
        public void ImpressaoProntuarios_radio_e_select_preenchem_so_a_opcao_escolhida()
        {
            var secao = new AtendimentoSecaoProntuario { Atendimento = _amostra.Atendimento, Descricao = "Anamnese" };
            // AB+ is the third of four options, and the select answer 10 is the eleventh of the
            // options 0 through 10, so exactly one circle per question should be filled.
            secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, TipoRespostaProntuario = TipoRespostaProntuario.RadioButton, Descricao = "Tipo sanguíneo", Resposta = "AB+", TipoRespostaProntuarioConfiguracao = "A+;B+;AB+;O+" });
            secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, TipoRespostaProntuario = TipoRespostaProntuario.Select, Descricao = "Intensidade da dor", Resposta = "10", TipoRespostaProntuarioConfiguracao = "0;1;2;3;4;5;6;7;8;9;10" });

            var bytes = _service.GerarImpressaoProntuariosPdf(new List<AtendimentoSecaoProntuario> { secao }, _amostra.Atendimento);

            // Only the radio's third circle (centre x 257) and the select's eleventh (x 497) are filled.
            using (var documento = UglyToad.PdfPig.PdfDocument.Open(bytes))
            {
                // Only filled paths count, each reduced to the x of its bounding-box centre
                // rounded to a whole number; the array equality also fixes their order and rules
                // out any other filled shape on page 1.
                var preenchidos = documento.GetPage(1).ExperimentalAccess.Paths.Where(p => p.IsFilled)
                    .Select(p => Math.Round(p.GetBoundingRectangle().Value.Centroid.X)).ToArray();
                Assert.Equal(new[] { 257d, 497d }, preenchidos);
            }
        }

        [Fact]
        public void Orcamento_traz_profissional_paciente_exames_e_total()
        {
            // Two exams: Hemograma 1 × 35,50 plus Glicemia 2 × 23,75 = 47,50, so the total is
            // 83,00.
            var orcamento = Orcamento(_amostra, 2);

            var pdf = Pdf.Abre(_service.GerarOrcamentoPdf(_amostra.Unidade, orcamento), "Orcamento");

            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("ORÇAMENTO DE SERVIÇOS MÉDICOS", pdf.Texto);
            Assert.Contains("Dr(a) Dr. João Pereira", pdf.Texto);
            Assert.Contains("(11) 97777-6666", pdf.Texto);
            Assert.Contains("Av. Brasil, 900 - Jardim - Campinas/SP", pdf.Texto);
            Assert.Contains("Maria Aparecida da Silva", pdf.Texto);
            Assert.Contains("(11) 98888-7777", pdf.Texto);
            Assert.Contains("Cartão de Crédito", pdf.Texto);
            Assert.Contains("Valor Total: R$ 83,00", pdf.Texto);
        }

        [Fact]
        public void Orcamento_longo_continua_na_pagina_seguinte_e_nome_longo_quebra_na_coluna()
        {
            // A name long enough to wrap inside its column; its end must still appear on page 1.
            var amostra = new Amostra("Maria Aparecida da Silva Santos de Oliveira Albuquerque Cavalcanti Filha");
            // Forty exams push the list onto a second page; the total is 20 pairs × 83,00 =
            // 1.660,00, printed after the list on page 2.
            var orcamento = Orcamento(amostra, 40);

            var pdf = Pdf.Abre(_service.GerarOrcamentoPdf(amostra.Unidade, orcamento), "OrcamentoLongo");

            Assert.Equal(2, pdf.Paginas);
            Assert.Contains("Cavalcanti Filha", pdf.Textos[0]);
            Assert.Contains("Valor Total: R$ 1.660,00", pdf.Textos[1]);
        }

        /// <summary>
        /// Alternates the two sample exams: even i is Hemograma, quantity 1 at 35,50, and odd i is
        /// Glicemia, quantity 2 at 23,75. The totals asserted above expect each exam's ValorTotal
        /// to be quantity × unit price.
        /// </summary>
        private static Orcamento Orcamento(Amostra amostra, int exames)
        {
            var orcamento = new Orcamento
            {
                Beneficiario = amostra.Paciente,
                Convenio = amostra.Convenio,
                Contratado = amostra.Profissional,
                FormaPagamento = FormaPagamento.CartaoCredito,
                NumeroParcela = 3
            };
            for (var i = 0; i < exames; i++)
            {
                orcamento.Exames.Add(new OrcamentoExame { Orcamento = orcamento, Exame = i % 2 == 0 ? amostra.Hemograma : amostra.Glicemia, Quantidade = i % 2 + 1, ValorUnitario = i % 2 == 0 ? 35.50m : 23.75m });
            }
            // The quote total is summed here from the exam totals; ServicePdf only prints it.
            orcamento.ValorTotal = orcamento.Exames.Sum(x => x.ValorTotal);
            return orcamento;
        }

        [Fact]
        public void ReciboMovimentacaoFinanceira_traz_duas_vias_com_pagador_exames_e_valor()
        {
            var pdf = Pdf.Abre(_service.GerarReciboMovimentacaoFinanceiraPdf(_amostra.Unidade, _amostra.Atendimento, _amostra.Movimentacao), "Recibo");

            // With two exams the second copy no longer fits under the first: it takes the next page.
            Assert.Equal(2, pdf.Paginas);
            Assert.Contains("Maria Aparecida da Silva", pdf.Texto);
            Assert.Contains("111.444.777-35", pdf.Texto);
            Assert.Contains("Dr. João Pereira", pdf.Texto);
            Assert.Contains("529.982.247-25", pdf.Texto);
            Assert.Contains("R$ 60,00", pdf.Texto);
            // Each exam row shows the value with two decimals ("F" alone gives three for pt-BR under ICU).
            Assert.Contains("Glicose", pdf.Texto);
            Assert.DoesNotContain("60,000", pdf.Texto);
            // The receipt is printed twice (two copies).
            Assert.Equal(2, CountOf(pdf.Texto, "529.982.247-25"));
            // The document number on page 2 confirms that the second copy moved to the next page.
            Assert.Contains("529.982.247-25", pdf.Textos[1]);
        }

        [Fact]
        public void Recibos_e_relatorios_gerados_ao_mesmo_tempo_trazem_cada_um_os_seus_dados()
        {
            // The two-digit format keeps any name from being a part of another; without it
            // "Paciente Simultaneo 1" would be found inside "Paciente Simultaneo 10".
            var nomes = Enumerable.Range(1, 16).Select(i => $"Paciente Simultaneo {i:00}").ToArray();
            var recibos = new byte[nomes.Length][];
            var relatorios = new byte[nomes.Length][];

            // Every iteration calls the same ServicePdf instance at once, so state kept between
            // calls would mix data across documents.
            Parallel.For(0, nomes.Length, i =>
            {
                var amostra = new Amostra(nomes[i]);
                recibos[i] = _service.GerarReciboMovimentacaoFinanceiraPdf(amostra.Unidade, amostra.Atendimento, amostra.Movimentacao);
                // Each report holds only its own patient, with count i.
                relatorios[i] = _service.GerarRelatorioAgendamento(new Dictionary<string, int> { [nomes[i]] = i }, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), FiltroRelatorioAgendamento.Paciente);
            });

            for (var i = 0; i < nomes.Length; i++)
            {
                foreach (var texto in new[] { Pdf.Abre(recibos[i], "ReciboSimultaneo" + i).Texto, Pdf.Abre(relatorios[i], "RelatorioSimultaneo" + i).Texto })
                {
                    Assert.Contains(nomes[i], texto);
                    // None of the other fifteen names may appear in this document.
                    Assert.DoesNotContain(nomes.Where(n => n != nomes[i]), texto.Contains);
                }
            }
        }

        /// <summary>
        /// Counts non-overlapping occurrences by how much the text shrinks when they are removed: a
        /// 14-character part found twice shortens the text by 28, giving 2. An empty part divides
        /// by zero.
        /// </summary>
        private static int CountOf(string texto, string parte) =>
            (texto.Length - texto.Replace(parte, "").Length) / parte.Length;

        [Fact]
        public void RelatorioAtendimento_traz_cada_profissional_com_o_total()
        {
            // Totals: 4 + 3 + 2 = 9 attendances over two professionals.
            var relatorio = new Dictionary<string, Dictionary<string, int>>
            {
                ["Dr. João Pereira"] = new Dictionary<string, int> { ["Unimed Teste"] = 4, ["Particular"] = 3 },
                ["Dra. Ana Lima"] = new Dictionary<string, int> { ["Unimed Teste"] = 2 }
            };

            var pdf = Pdf.Abre(_service.GerarRelatorioAtendimento(relatorio, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)), "RelatorioAtendimento");

            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("De: 01/03/2026 Até: 31/03/2026", pdf.Texto);
            Assert.Contains("Dr. João Pereira", pdf.Texto);
            Assert.Contains("Dra. Ana Lima", pdf.Texto);
            Assert.Contains("Total Profissionais:", pdf.Texto);
            Assert.Contains("Total Atendimentos:", pdf.Texto);
            // The 9 is looked for only from the total label onward, so digits earlier on the page
            // cannot satisfy it.
            Assert.Contains("9", pdf.Texto.Substring(pdf.Texto.IndexOf("Total Atendimentos:")));
        }

        [Fact]
        public void RelatorioAgendamento_traz_cada_chave_e_o_total()
        {
            // 12 + 5 = 17 appointments; the 17 is again looked for only after the total label.
            var relatorio = new Dictionary<string, int> { ["Unimed Teste"] = 12, ["Particular"] = 5 };

            var pdf = Pdf.Abre(_service.GerarRelatorioAgendamento(relatorio, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), FiltroRelatorioAgendamento.Convenio), "RelatorioAgendamento");

            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("Convênio", pdf.Texto);
            // Upper-casing the whole text lets the insurer name match whatever case the report
            // prints it in.
            Assert.Contains("UNIMED TESTE", pdf.Texto.ToUpper());
            Assert.Contains("Total Agendamentos:", pdf.Texto);
            Assert.Contains("17", pdf.Texto.Substring(pdf.Texto.IndexOf("Total Agendamentos:")));
        }

        [Fact]
        public void Relatorios_longos_continuam_na_pagina_seguinte()
        {
            // Thirty patient rows, and fifteen professionals with two insurers each, are more rows
            // than one page holds; the last row and the total must land on page 2.
            var agendamentos = Enumerable.Range(1, 30).ToDictionary(i => $"Paciente {i:00}", i => 1);
            var atendimentos = Enumerable.Range(1, 15).ToDictionary(i => $"Profissional {i:00}", i => new Dictionary<string, int> { ["Unimed Teste"] = 2, ["Particular"] = 1 });

            var agendamento = Pdf.Abre(_service.GerarRelatorioAgendamento(agendamentos, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), FiltroRelatorioAgendamento.Paciente), "RelatorioAgendamentoLongo");
            var atendimento = Pdf.Abre(_service.GerarRelatorioAtendimento(atendimentos, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)), "RelatorioAtendimentoLongo");

            Assert.Equal(2, agendamento.Paginas);
            Assert.Contains("Paciente 30", agendamento.Textos[1]);
            Assert.Contains("Total Agendamentos:", agendamento.Textos[1]);
            Assert.Equal(2, atendimento.Paginas);
            Assert.Contains("Profissional 15", atendimento.Textos[1]);
            Assert.Contains("Total Atendimentos:", atendimento.Textos[1]);
        }

        [Fact]
        public void FichaPaciente_traz_dados_do_paciente_e_do_ultimo_atendimento()
        {
            // The patient's code, birth date, address and phones come from the Amostra patient;
            // the doctor, date and exams come from the sample attendance.
            var pdf = Pdf.Abre(_service.GerarFichaPaciente(_amostra.Paciente, _amostra.Atendimento), "FichaPaciente");

            NaoEErro(pdf);
            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("41 - Maria Aparecida da Silva", pdf.Texto);
            Assert.Contains("17/05/1980", pdf.Texto);
            Assert.Contains("Rua das Flores, 120 - Centro, Campinas - SP", pdf.Texto);
            Assert.Contains("(11) 3333-4444", pdf.Texto);
            Assert.Contains("(11) 98888-7777", pdf.Texto);
            Assert.Contains("Dr. João Pereira", pdf.Texto);
            Assert.Contains("10/03/2026", pdf.Texto);
            Assert.Contains("Hemograma com contagem de plaquetas", pdf.Texto);
            Assert.Contains("Glicose", pdf.Texto);
        }

        [Theory]
        [InlineData(true, "60,00")]
        [InlineData(false, "15,00")]
        public void ProducaoAtendimento_traz_uma_linha_por_atendimento_com_valor_ou_repasse(bool producao, string valor)
        {
            // Sample rows shared with the Excel tests.
            var atendimentos = ServiceExcelTests.Producao();

            // With producao true the attendance value 60,00 is printed, with false the payout
            // 15,00, as the InlineData pairs state.
            var pdf = Pdf.Abre(_service.GerarProducaoAtendimentoPdf(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), atendimentos, producao), "ProducaoAtendimento" + producao);

            NaoEErro(pdf);
            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("Maria Aparecida da Silva", pdf.Texto);
            Assert.Contains("José Carlos Souza", pdf.Texto);
            Assert.Contains("(11) 98888-7777", pdf.Texto);
            Assert.Contains(valor, pdf.Texto);
            Assert.Contains("1 de 1", pdf.Texto);
        }

        [Fact]
        public void ProducaoAtendimento_com_telefone_em_texto_traz_o_texto()
        {
            var atendimentos = ServiceExcelTests.Producao();
            // A phone field holding words instead of digits must be printed as given, and the rest
            // of the page must still appear.
            atendimentos[1].Beneficiario.TelefoneResidencial = "Não informado";

            var pdf = Pdf.Abre(_service.GerarProducaoAtendimentoPdf(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), atendimentos, true), "ProducaoAtendimentoTelefoneTexto");

            NaoEErro(pdf);
            Assert.Contains("Não informado", pdf.Texto);
            Assert.Contains("José Carlos Souza", pdf.Texto);
        }

        [Fact]
        public void ProducaoAtendimento_sem_atendimentos_traz_o_titulo_e_o_periodo()
        {
            // An empty list must still yield a document with the title and the period.
            var pdf = Pdf.Abre(_service.GerarProducaoAtendimentoPdf(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), new List<ProducaoAtendimentoView>(), true), "ProducaoAtendimentoVazio");

            NaoEErro(pdf);
            Assert.Contains("PRODUÇÃO DE ATENDIMENTOS", pdf.Texto);
            Assert.Contains("Período: 01/03/2026 a 31/03/2026", pdf.Texto);
        }

        [Theory]
        [InlineData(TipoMovimentacaoFinanceira.Receber, "CONTAS À RECEBER")]
        [InlineData(TipoMovimentacaoFinanceira.Pagamento, "CONTAS À PAGAR")]
        public void RelatorioMovimentacaoFinanceira_traz_titulo_movimentos_e_soma(TipoMovimentacaoFinanceira tipo, string titulo)
        {
            // A second movement of 40,50; added to the sample's 60,00, the amount the receipt test
            // reads, the sum is 100,50.
            var segunda = new MovimentacaoFinanceira
            {
                Responsavel = new Pessoa { NomeFantasia = "José Carlos Souza", CpfCnpj = "52998224725" },
                DataMovimentacao = new DateTime(2026, 3, 12),
                DataVencimento = new DateTime(2026, 4, 12),
                Descricao = "Consulta de retorno",
                ValorFinal = 40.5m
            };

            // Both types use the same two movements; only the title changes with tipo.
            var pdf = Pdf.Abre(_service.GerarRelatorioMovimentacaoFinanceira(new List<MovimentacaoFinanceira> { _amostra.Movimentacao, segunda }, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), tipo), "MovimentacaoFinanceira" + tipo);

            Assert.Equal(1, pdf.Paginas);
            Assert.Contains("RELATÓRIO DE " + titulo, pdf.Texto);
            Assert.Contains("Atendimento 900", pdf.Texto);
            Assert.Contains("Consulta de retorno", pdf.Texto);
            Assert.Contains("R$ 100,50", pdf.Texto);
            Assert.Contains("Página 1 de 1", pdf.Texto);
        }

        /// <summary>
        /// Format "1" must give A4 and "2" must give A5, in PDF points: 595 × 842 and 420 × 595.
        /// </summary>
        [Theory]
        [InlineData("1", 595, 842)]
        [InlineData("2", 420, 595)]
        public void Documento_traz_cabecalho_html_e_assinatura_em_A4_ou_A5(string formato, int largura, int altura)
        {
            var documento = new Documento
            {
                Atendimento = _amostra.Atendimento,
                Descricao = "Atestado",
                Html = "<p>Atesto que a paciente esteve em consulta nesta data.</p><p><strong>CID:</strong> J18</p>"
            };

            var pdf = Pdf.Abre(_service.GerarDocumentoPdf(documento, formato), "Documento" + formato);

            NaoEErro(pdf);
            Assert.Equal(1, pdf.Paginas);
            // PdfPig gives sizes as doubles, so they are rounded before comparing.
            Assert.Equal(largura, (int)Math.Round(pdf.Tamanhos[0][0]));
            Assert.Equal(altura, (int)Math.Round(pdf.Tamanhos[0][1]));
            Assert.Contains("Paciente: Maria Aparecida da Silva", pdf.Texto);
            Assert.Contains("Data: 10/03/2026", pdf.Texto);
            Assert.Contains("Atesto que a paciente esteve em consulta nesta data.", pdf.Texto);
            // The HTML is read back as plain text: "<strong>CID:</strong> J18" becomes "CID: J18".
            Assert.Contains("CID: J18", pdf.Texto);
            Assert.Contains("CRM 123456", pdf.Texto);
            Assert.Contains("Médico clínico", pdf.Texto);
        }

        [Fact]
        public void Documento_sem_atendimento_da_o_pdf_de_erro()
        {
            // A document with HTML but no Atendimento gives the error PDF rather than an
            // exception.
            var pdf = Pdf.Abre(_service.GerarDocumentoPdf(new Documento { Html = "<p>x</p>" }, "1"), "DocumentoErro");

            Assert.Equal("Error", pdf.Titulo);
        }
    }
}
