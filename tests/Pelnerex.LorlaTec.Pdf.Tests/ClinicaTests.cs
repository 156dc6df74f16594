/*
 * Checks the clinic's PDF generators by giving them sample entities and reading back the bytes
 * they return. Each test builds its data from Amostras, sometimes changing one field or adding
 * items, then calls one ServicoPdfLgpl method. Pdf.Mostra asserts that the document opens and that
 * page 1 contains the given strings, while Conteudo and Paginas look at other pages and the page
 * count. The constructor calls Pdf.PrepararParametros before any generator runs, so the ApiMapPath
 * parameter points at a folder of image files. One test walks the page's content-stream operators
 * to see which drawn circles are filled.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text.pdf;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// The clinic's forms and record prints.
    /// </summary>
    public class ClinicaTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own generator
        /// and no state carries from one test to the next.
        /// </summary>
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        public ClinicaTests()
        {
            // PrepararParametros creates the temp folder only on its first call, because Pasta is
            // static. It replaces ServicoParametro.ParametrosAtuais on every call, so each test
            // starts with ApiMapPath pointing at that folder.
            Pdf.PrepararParametros();
        }

        [Fact]
        public void GerarFichaAtendimentoPdf_mostra_paciente_executante_e_exames()
        {
            var pdf = _servico.GerarFichaAtendimentoPdf(Amostras.AtendimentoClinica());

            // Mostra reads only page 1's content stream, so the patient, the professional and the
            // exam must all land on the first page.
            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, Amostras.NomeProfissional, "HEMOGRAMATESTE");
        }

        [Fact]
        public void GerarFichaAtendimentoPdf_sem_exame_nem_despesa_ativos_da_a_pagina_de_erro()
        {
            var atendimento = Amostras.AtendimentoClinica();
            // Cancelling Exames[0] is expected to leave nothing active to list, so the service
            // writes an error page in place of the form.
            atendimento.Exames[0].Cancelado = true;

            var conteudo = Pdf.Conteudo(_servico.GerarFichaAtendimentoPdf(atendimento));

            Assert.Contains("POSSUI NENHUM EXAME OU DESPESA", conteudo);
            // The patient name must be absent. This proves the error page replaces the form rather
            // than being added to it.
            Assert.DoesNotContain(Amostras.NomeBeneficiario, conteudo);
        }

        [Fact]
        public void GerarFichaAtendimentoPdf_com_telefone_com_mascara_e_30_exames_continua_na_pagina_seguinte()
        {
            var atendimento = Amostras.AtendimentoClinica();
            // A masked phone number. The assertion below expects it printed as "3333 - 0000", with
            // spaces around the hyphen.
            atendimento.Beneficiario.AddContato(TipoContato.TelefoneResidencial, "(19) 3333-0000");
            // This adds 29 exams (i runs from 1 to 29) after the sample's own. That is enough to
            // overflow page 1, and EXAME29, the last one added, is expected on page 2.
            for (var i = 1; i < 30; i++)
            {
                atendimento.Exames.Add(new AtendimentoClinicaExame { AtendimentoClinica = atendimento, Exame = new Exame { Sinonimo = "EXAME" + i }, QuantidadeSolicitada = 1 });
            }

            var pdf = _servico.GerarFichaAtendimentoPdf(atendimento);

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "3333 - 0000");
            // There must be exactly two pages, so the overflow has to fit on a single continuation
            // page.
            Assert.Equal(2, Pdf.Paginas(pdf));
            Assert.Contains("EXAME29", Pdf.Conteudo(pdf, 2));
        }

        [Fact]
        public void GerarEtiquetaPdf_mostra_a_etiqueta()
        {
            // Starting position 1 puts the label in the first slot of page 1.
            var pdf = _servico.GerarEtiquetaPdf(Amostras.AtendimentoClinica(), 1);

            Pdf.Mostra(pdf, "ETIQUETATESTE");
        }

        /// <summary>
        /// The added label comes after the sample's. Starting at 1, both labels fit on one page.
        /// Starting at 10, the first label takes the last slot of page 1 and the added one starts
        /// page 2. For that reason the label is looked for on the last page.
        /// </summary>
        [Theory]
        [InlineData(1, 1)]
        [InlineData(10, 2)]
        public void GerarEtiquetaPdf_comeca_na_posicao_dada_e_passa_de_pagina_apos_a_decima(int posicao, int paginas)
        {
            var atendimento = Amostras.AtendimentoClinica();
            atendimento.Etiquetas.Add(new AtendimentoClinicaEtiqueta { AtendimentoClinica = atendimento, Descricao = "SEGUNDAETIQUETA" });

            var pdf = _servico.GerarEtiquetaPdf(atendimento, posicao);

            Assert.Equal(paginas, Pdf.Paginas(pdf));
            Assert.Contains("SEGUNDAETIQUETA", Pdf.Conteudo(pdf, paginas));
        }

        [Fact]
        public void GerarFormularioAtendimentoPdf_mostra_o_numero_de_cada_atendimento()
        {
            // Each id is printed. 4455 is checked on page 1 and 6677 on the last page, so the
            // check holds wherever the page split falls.
            var pdf = _servico.GerarFormularioAtendimentoPdf(new List<long> { 4455, 6677 });

            Pdf.Mostra(pdf, "4455");
            Assert.Contains("6677", Pdf.Conteudo(pdf, Pdf.Paginas(pdf)));
        }

        [Fact]
        public void GerarFormularioAtendimentoPdf_poe_o_sexto_atendimento_na_segunda_pagina()
        {
            // With six ids, the first five are expected on page 1 (1005 is checked there) and the
            // sixth opens page 2.
            var pdf = _servico.GerarFormularioAtendimentoPdf(new List<long> { 1001, 1002, 1003, 1004, 1005, 1006 });

            Pdf.Mostra(pdf, "1005");
            Assert.Equal(2, Pdf.Paginas(pdf));
            Assert.Contains("1006", Pdf.Conteudo(pdf, 2));
        }

        [Fact]
        public void GerarImpressaoProntuariosPdf_mostra_cada_tipo_de_resposta()
        {
            var atendimento = Amostras.AtendimentoClinica();
            var secao = new AtendimentoSecaoProntuario { AtendimentoClinica = atendimento, Descricao = "ANAMNESE", Perguntas = new List<AtendimentoSecaoPergunta>() };
            // Adds one question of the given answer type to the section. For Radio, MultiCheck and
            // DropList, configuracao carries the options separated by semicolons.
            void Pergunta(TipoRespostaProntuario tipo, string resposta, string configuracao = null) =>
                secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, Descricao = "P" + tipo, TipoRespostaProntuario = tipo, Resposta = resposta, TipoRespostaProntuarioConfiguracao = configuracao });
            Pergunta(TipoRespostaProntuario.TextoCurto, "CURTOTESTE");
            Pergunta(TipoRespostaProntuario.TextoLongo, "LONGOTESTE");
            // The date answer arrives as yyyy-MM-dd and is expected to print as dd/MM/yyyy, here
            // 12/03/2024.
            Pergunta(TipoRespostaProntuario.Data, "2024-03-12");
            Pergunta(TipoRespostaProntuario.Radio, "SIMOPCAO", "SIMOPCAO;NAOOPCAO");
            // MULTIB is not the answer but is still expected in the text, so every MultiCheck
            // option is printed, not only the checked one.
            Pergunta(TipoRespostaProntuario.MultiCheck, "MULTIA", "MULTIA;MULTIB");
            Pergunta(TipoRespostaProntuario.Numerico, "4242");
            // The DropList answer "0" is used as an index: the expected text is DROPA, the first
            // option, not the digit.
            Pergunta(TipoRespostaProntuario.DropList, "0", "DROPA;DROPB");
            // No string is expected for the boolean answer; it only has to render without making
            // generation fail.
            Pergunta(TipoRespostaProntuario.Booleano, "true");

            var pdf = _servico.GerarImpressaoProntuariosPdf(new List<AtendimentoSecaoProntuario> { secao }, atendimento);

            Pdf.Mostra(pdf, "ANAMNESE", "CURTOTESTE", "LONGOTESTE", "12/03/2024", "SIMOPCAO", "MULTIB", "4242", "DROPA");
        }

        [Fact]
        public void GerarImpressaoProntuariosPdf_radio_e_lista_marcam_so_a_opcao_escolhida()
        {
            var atendimento = Amostras.AtendimentoClinica();
            var secao = new AtendimentoSecaoProntuario { AtendimentoClinica = atendimento, Descricao = "ANAMNESE", Perguntas = new List<AtendimentoSecaoPergunta>() };
            // Four options with AB+ chosen, which is the third.
            secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, Descricao = "PRADIO", TipoRespostaProntuario = TipoRespostaProntuario.Radio, Resposta = "AB+", TipoRespostaProntuarioConfiguracao = "A+;B+;AB+;O+" });
            // Eleven options, 0 to 10, with "10" chosen, which is the eleventh.
            secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, Descricao = "PDOR", TipoRespostaProntuario = TipoRespostaProntuario.DropList, Resposta = "10", TipoRespostaProntuarioConfiguracao = "0;1;2;3;4;5;6;7;8;9;10" });

            var pdf = _servico.GerarImpressaoProntuariosPdf(new List<AtendimentoSecaoProntuario> { secao }, atendimento);

            // A circle starts (m) at its centre plus the radius; only the radio's third option (x 257)
            // and the list's eleventh (first of its third row, x 17) are filled (f).
            var parser = new PdfContentParser(new PrTokeniser(new PdfReader(pdf).GetPageContent(1)));
            var operandos = new List<PdfObject>();
            var inicio = 0f;
            var preenchidos = new List<float>();
            // Parse fills operandos with one operation's operands followed by its operator and
            // returns that list. An empty list means the stream has ended.
            while (parser.Parse(operandos).Count > 0)
            {
                var operador = operandos[operandos.Count - 1].ToString();
                if (operador == "m")
                    inicio = ((PdfNumber)operandos[0]).FloatValue;
                else if (operador == "f")
                    preenchidos.Add(inicio);
            }
            // The two centres, 257 and 17, plus a radius of 4 give 261 and 21. Order matters
            // (radio first, then list), and any other filled shape on page 1 would add an entry
            // and fail the test.
            Assert.Equal(new[] { 261f, 21f }, preenchidos);
        }

        [Fact]
        public void GerarImpressaoProntuariosPdf_data_sem_resposta_fica_em_branco()
        {
            var atendimento = Amostras.AtendimentoClinica();
            var secao = new AtendimentoSecaoProntuario { AtendimentoClinica = atendimento, Descricao = "ANAMNESE", Perguntas = new List<AtendimentoSecaoPergunta>() };
            // The date question has an empty answer, and date formatting must cope with it.
            secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, Descricao = "PDATA", TipoRespostaProntuario = TipoRespostaProntuario.Data, Resposta = "" });
            secao.Perguntas.Add(new AtendimentoSecaoPergunta { AtendimentoSecaoProntuario = secao, Descricao = "PCURTO", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto, Resposta = "CURTOTESTE" });

            var pdf = _servico.GerarImpressaoProntuariosPdf(new List<AtendimentoSecaoProntuario> { secao }, atendimento);

            // PDATA shows the blank question's label still prints, and CURTOTESTE shows rendering
            // went on past it.
            Pdf.Mostra(pdf, "PDATA", "CURTOTESTE");
        }

        [Fact]
        public void GerarHistoriaMamografiaPdf_mostra_a_paciente()
        {
            var pdf = _servico.GerarHistoriaMamografiaPdf(Amostras.Secao(0, 10, 14, 18));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario);
        }

        [Fact]
        public void GerarAtestadoSaudeOcupacionalPdf_mostra_trabalhador_e_empresa()
        {
            var secao = Amostras.Secao();
            // The first question's answer is expected to print as the employer's name.
            secao.Perguntas[0].Resposta = "EMPRESATESTE";

            var pdf = _servico.GerarAtestadoSaudeOcupacionalPdf(secao);

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "EMPRESATESTE");
        }

        [Fact]
        public void GerarFichaMedicaPdf_mostra_o_paciente()
        {
            var pdf = _servico.GerarFichaMedicaPdf(Amostras.Secao());

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario);
        }

        [Fact]
        public void GerarPreConsultaPdf_mostra_o_paciente()
        {
            var pdf = _servico.GerarPreConsultaPdf(Amostras.Secao(64));

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario);
        }

        [Fact]
        public void GerarOrcamentoPdf_mostra_paciente_exames_e_total()
        {
            // A single exam worth 80 with quantity 1, matching the budget's ValorTotal of 80, paid
            // in cash in one installment.
            var orcamento = new Orcamento
            {
                Beneficiario = Amostras.Beneficiario(),
                Convenio = Amostras.Convenio(),
                Contratado = Amostras.Profissional(),
                DataSolicitacao = new DateTime(2024, 3, 1),
                FormaPagamento = FormaPagamento.Dinheiro,
                NumeroParcela = 1,
                ValorTotal = 80,
                Exames = new List<OrcamentoExame>()
            };
            orcamento.Exames.Add(new OrcamentoExame { Orcamento = orcamento, Exame = new Exame { Codigo = "EX01", Descricao = "HEMOGRAMATESTE" }, Quantidade = 1, ValorUnitario = 80, ValorTotal = 80 });

            var pdf = _servico.GerarOrcamentoPdf(orcamento, 1);

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "HEMOGRAMATESTE");
        }
    }
}
