/*
 * Checks the production report from ServiceExcel.GerarProducaoAtendimentoExcel by opening the
 * returned bytes with ClosedXML and reading the Atendimentos sheet cell by cell. Row 1 holds the
 * title, row 2 the headers, and data starts at row 3. Three attendances therefore end at row 5,
 * and an empty list ends at row 2. Producao builds a fresh list on every call, so a test can
 * change it without affecting others. The constructor sets the pt-BR culture, and the expected
 * dates, decimal commas and title format depend on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Model.View;
using Pelnerex.Clinic.Excel;
using Xunit;

namespace Pelnerex.Clinic.Pdf.Tests
{
    public class ServiceExcelTests
    {
        public ServiceExcelTests()
        {
            // xUnit creates a new class instance for each test, so this runs before every test and
            // sets the culture of the running thread.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Three attendances of one professional: with a financial movement and a procedure price,
        /// with a procedure price only, and with neither.
        /// </summary>
        public static IList<ProducaoAtendimentoView> Producao()
        {
            // The title in row 1 is expected to begin with this professional's name.
            var profissional = new ProfissionalView { Nome = "Dr. João Pereira" };
            var convenio = new ConvenioView { Nome = "Unimed Teste" };
            var hemograma = new ExameView { Codigo = "40304361", Descricao = "Hemograma" };
            return new List<ProducaoAtendimentoView>
            {
                new ProducaoAtendimentoView
                {
                    // The first attendance has every field: both phones, an agenda status, a
                    // movement value, a procedure value and a transfer value. The next two each
                    // drop some of these.
                    DataAtendimento = new DateTime(2026, 3, 10, 14, 30, 0), ProfissionalExecutante = profissional, Convenio = convenio, Exame = hemograma,
                    Beneficiario = new BeneficiarioView { Nome = "Maria Aparecida da Silva", Email = "maria@exemplo.com.br", TelefoneResidencial = "1133334444", TelefoneCelular = "11988887777" },
                    Agenda = new AgendaView { StatusAgendamento = StatusAgendamento.Finalizado },
                    MovimentacaoFinanceira = new MovimentacaoFinanceiraView { ValorFinal = 60.00m },
                    ExameProcedimento = new ExameProcedimentoView { Valor = 35.50m },
                    ValorTotalRepasse = 15.00m
                },
                new ProducaoAtendimentoView
                {
                    DataAtendimento = new DateTime(2026, 3, 11, 9, 0, 0), ProfissionalExecutante = profissional, Convenio = convenio, Exame = hemograma,
                    Beneficiario = new BeneficiarioView { Nome = "José Carlos Souza", Email = "jose@exemplo.com.br", TelefoneCelular = "19991112222" },
                    ExameProcedimento = new ExameProcedimentoView { Valor = 35.50m },
                    ValorTotalRepasse = 10.00m
                },
                new ProducaoAtendimentoView
                {
                    DataAtendimento = new DateTime(2026, 3, 12, 10, 15, 0), ProfissionalExecutante = profissional, Exame = hemograma,
                    Beneficiario = new BeneficiarioView { Nome = "Ana Lima", Email = "ana@exemplo.com.br" },
                    ValorTotalRepasse = 0m
                }
            };
        }

        [Fact]
        public void ProducaoAtendimentoExcel_traz_titulo_cabecalhos_e_uma_linha_por_atendimento()
        {
            var bytes = new ServiceExcel().GerarProducaoAtendimentoExcel(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), Producao());

            // Writing the workbook to PELNEREX_PDF_OUT is optional output for inspection and does
            // not affect the assertions.
            var pasta = Environment.GetEnvironmentVariable("PELNEREX_PDF_OUT");
            if (!string.IsNullOrEmpty(pasta))
            {
                Directory.CreateDirectory(pasta);
                File.WriteAllBytes(Path.Combine(pasta, "ProducaoAtendimento.xlsx"), bytes);
            }

            using (var workbook = new XLWorkbook(new MemoryStream(bytes)))
            {
                var planilha = workbook.Worksheet("Atendimentos");
                Assert.Equal("Dr. João Pereira - Período: 01/03/2026 a 31/03/2026", planilha.Cell(1, 1).GetString());
                Assert.Equal(new[] { "Data Atendimento", "Paciente", "Email", "Telefone Residencial", "Telefone Celular", "Convênio", "Procedimento", "Status Agenda", "Valor Procedimento", "Valor Repasse" },
                    new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }.Select(c => planilha.Cell(2, c).GetString()));
                // Two header rows plus three attendances gives 5 as the last used row.
                Assert.Equal(5, planilha.LastRowUsed().RowNumber());

                // ClosedXML 0.95 stores the "dd/MM/yyyy HH:mm" text as a date (number format 22).
                Assert.Equal(new DateTime(2026, 3, 10, 14, 30, 0), planilha.Cell(3, 1).GetDateTime());
                Assert.Equal("Maria Aparecida da Silva", planilha.Cell(3, 2).GetString());
                // A 10-digit phone is expected as a leading space, the area code in parentheses,
                // then a 4-4 split with a hyphen. The 11-digit mobile on the next line uses a 5-4
                // split.
                Assert.Equal(" (11) 3333-4444", planilha.Cell(3, 4).GetString());
                Assert.Equal(" (11) 98888-7777", planilha.Cell(3, 5).GetString());
                Assert.Equal("Unimed Teste", planilha.Cell(3, 6).GetString());
                Assert.Equal("40304361", planilha.Cell(3, 7).GetString());
                Assert.Equal("Finalizado", planilha.Cell(3, 8).GetString());
                // The movement value takes precedence over the procedure value; without a movement the
                // procedure value is shown, and without either the cell stays empty.
                Assert.Equal("60,00", planilha.Cell(3, 9).GetString());
                Assert.Equal("35,50", planilha.Cell(4, 9).GetString());
                // The third attendance has no movement and no procedure value, so its value cell
                // is empty.
                Assert.Equal("", planilha.Cell(5, 9).GetString());
                Assert.Equal("15,00", planilha.Cell(3, 10).GetString());
                // The second attendance has no residential phone, so this cell is empty.
                Assert.Equal("", planilha.Cell(4, 4).GetString());
                // The third attendance has no Agenda, so its status cell is empty.
                Assert.Equal("", planilha.Cell(5, 8).GetString());
            }
        }

        [Fact]
        public void ProducaoAtendimentoExcel_com_telefone_em_texto_escreve_o_texto()
        {
            var atendimentos = Producao();
            // Only the second attendance gets a residential phone that is not digits. The test
            // expects that text to be written unformatted.
            atendimentos[1].Beneficiario.TelefoneResidencial = "Não informado";

            var bytes = new ServiceExcel().GerarProducaoAtendimentoExcel(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), atendimentos);

            using (var workbook = new XLWorkbook(new MemoryStream(bytes)))
            {
                Assert.Equal("Não informado", workbook.Worksheet("Atendimentos").Cell(4, 4).GetString());
            }
        }

        [Fact]
        public void ProducaoAtendimentoExcel_sem_atendimentos_traz_titulo_e_cabecalhos()
        {
            var bytes = new ServiceExcel().GerarProducaoAtendimentoExcel(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), new List<ProducaoAtendimentoView>());

            using (var workbook = new XLWorkbook(new MemoryStream(bytes)))
            {
                var planilha = workbook.Worksheet("Atendimentos");
                // With no attendances there is no professional name, so the title starts with " -
                // ".
                Assert.Equal(" - Período: 01/03/2026 a 31/03/2026", planilha.Cell(1, 1).GetString());
                Assert.Equal("Data Atendimento", planilha.Cell(2, 1).GetString());
                // Only the title and header rows are written.
                Assert.Equal(2, planilha.LastRowUsed().RowNumber());
            }
        }
    }
}
