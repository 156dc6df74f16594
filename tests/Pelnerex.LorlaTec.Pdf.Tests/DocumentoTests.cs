/*
 * Tests how ServicoPdfLgpl turns the HTML of prescriptions, certificates and reports into PDFs.
 * Each test builds entities around Amostras.AtendimentoClinica(), calls one Gerar method and
 * inspects the returned bytes through the Pdf helper, by text, page count or page size. xUnit
 * creates a new instance for each test, so the constructor runs Pdf.PrepararParametros before
 * every test and each test gets its own service. The cases cover where the signature goes, which
 * signers print an image, the page format chosen by the format argument, and the single error page
 * produced for malformed HTML.
 */
using System.Collections.Generic;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Xunit;

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// The documents written in HTML: prescrição, atestado and laudo.
    /// </summary>
    public class DocumentoTests
    {
        private readonly ServicoPdfLgpl _servico = new ServicoPdfLgpl();

        public DocumentoTests()
        {
            Pdf.PrepararParametros();
        }

        /// <summary>
        /// Wraps the given HTML in a prescription on the sample clinic attendance. Tests vary only
        /// the HTML or the executing provider.
        /// </summary>
        private static AtendimentoPrescricao Prescricao(string html)
        {
            return new AtendimentoPrescricao { AtendimentoClinica = Amostras.AtendimentoClinica(), Html = html, Descricao = "PRESCRICAO" };
        }

        [Fact]
        public void GerarPrescricaoPdf_mostra_o_paciente_o_html_e_a_assinatura_do_executante()
        {
            var pdf = _servico.GerarPrescricaoPdf(Prescricao("<p>Tomar <b>DIPIRONATESTE</b> de 6 em 6 horas</p>"), "1", 1);

            Pdf.Mostra(pdf, "12/03/2024", Amostras.NomeBeneficiario, "RUATESTE", "DIPIRONATESTE", Amostras.NomeProfissional, "CRM 654321", "MEDICOCLINICO");
        }

        [Fact]
        public void GerarAtestadoPdf_mostra_o_paciente_e_o_html()
        {
            var atestado = new AtendimentoAtestado { AtendimentoClinica = Amostras.AtendimentoClinica(), Html = "<p>Atesto AFASTAMENTOTESTE por 3 dias</p>", Descricao = "ATESTADO" };

            var pdf = _servico.GerarAtestadoPdf(atestado, "2", 1);

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "AFASTAMENTOTESTE", Amostras.NomeProfissional);
        }

        [Fact]
        public void GerarLaudoPdf_mostra_cada_laudo_sob_seu_titulo_assinado_por_seus_responsaveis()
        {
            var atendimento = Amostras.AtendimentoClinica();
            var responsavel = Amostras.Profissional();
            // Renaming the signer keeps DRLAUDADOR distinct from the attendance's own
            // professional, so finding it proves that the report's signer is printed.
            responsavel.Nome = "DRLAUDADOR";
            // The first report, on the first exam, has one signer who may print the signature
            // image. The second, titled RAIOXTESTE, has no signers, so the test covers both
            // constructors and an unsigned report.
            var laudos = new List<Laudo>
            {
                new Laudo(atendimento.Exames[0], null, atendimento.DataAtendimento, "<p>Resultado NORMALTESTE</p>",
                    new List<LaudoResponsavel> { new LaudoResponsavel { PodeImprimirAssinatura = true, AssinaturaUsuarioMed = new AssinaturaUsuarioMed { UsuarioMed = responsavel, Imagem = Pdf.Assinatura } } }, "LAUDO1"),
                new Laudo(atendimento, atendimento.DataAtendimento, "<p>Sem ALTERACOESTESTE</p>", new List<LaudoResponsavel>(), "RAIOXTESTE", null)
            };

            var pdf = _servico.GerarLaudoPdf(atendimento, laudos, 1);

            Pdf.Mostra(pdf, Amostras.NomeBeneficiario, "HEMOGRAMATESTE", "NORMALTESTE", "DRLAUDADOR", "CRM 654321", "RAIOXTESTE", "ALTERACOESTESTE");
            // " Do" is the PDF operator that paints an XObject such as an image, so finding it
            // shows that the signature image was drawn.
            Assert.Contains(" Do", Pdf.Conteudo(pdf));
        }

        [Theory]
        [InlineData("2", 420f, 595f)]
        [InlineData("1", 595f, 842f)]
        [InlineData(null, 595f, 842f)]
        public void GerarPrescricaoPdf_formato_2_da_a5_os_demais_a4(string formato, float largura, float altura)
        {
            // Format "2" should give A5, and any other value, null included, should give A4. Sizes
            // are in points: 420 x 595 for A5 and 595 x 842 for A4.
            var pdf = _servico.GerarPrescricaoPdf(Prescricao("<p>USOTESTE</p>"), formato, 1);

            var pagina = new PdfReader(pdf).GetPageSize(1);
            // The third argument is a precision of 0, so the sizes are compared rounded to whole
            // points.
            Assert.Equal(largura, pagina.Width, 0);
            Assert.Equal(altura, pagina.Height, 0);
        }

        [Fact]
        public void A_assinatura_fica_so_na_ultima_pagina()
        {
            var html = new StringBuilder();
            // 120 paragraphs are enough text to run past one page, which the page-count assertion
            // below relies on.
            for (var i = 0; i < 120; i++)
            {
                html.Append("<p>Linha LINHA").Append(i).Append(" da prescricao</p>");
            }

            var pdf = _servico.GerarPrescricaoPdf(Prescricao(html.ToString()), "1", 1);

            var paginas = Pdf.Paginas(pdf);
            Assert.True(paginas > 1);
            // Every page before the last must lack the professional's name; only the last page
            // carries the signature block with the name and MEDICOCLINICO.
            for (var pagina = 1; pagina < paginas; pagina++)
            {
                Assert.DoesNotContain(Amostras.NomeProfissional, Pdf.Conteudo(pdf, pagina));
            }
            Assert.Contains(Amostras.NomeProfissional, Pdf.Conteudo(pdf, paginas));
            Assert.Contains("MEDICOCLINICO", Pdf.Conteudo(pdf, paginas));
        }

        [Fact]
        public void Um_prestador_que_nao_e_profissional_assina_so_com_o_nome()
        {
            var prescricao = Prescricao("<p>USOTESTE</p>");
            // An executor whose Tipo is Prestador is expected to sign with the name alone, so
            // CLINICATESTE appears and no CRM text does.
            prescricao.AtendimentoClinica.ContratadoExecutante = new UsuarioMed { Tipo = "Prestador", Nome = "CLINICATESTE" };

            var conteudo = Pdf.Conteudo(_servico.GerarPrescricaoPdf(prescricao, "1", 1));

            Assert.Contains("CLINICATESTE", conteudo);
            Assert.DoesNotContain("CRM", conteudo);
        }

        [Theory]
        [InlineData("<tr><td>linha fora de tabela</td></tr>")]
        [InlineData("<p>texto</p></table>")]
        public void Html_malformado_da_a_pagina_de_erro(string html)
        {
            // Both inputs break table nesting: one has a row outside any table, the other a
            // closing table tag with no opening one.
            var pdf = _servico.GerarAtestadoPdf(new AtendimentoAtestado { AtendimentoClinica = Amostras.AtendimentoClinica(), Html = html }, "1", 1);

            var conteudo = Pdf.Conteudo(pdf);
            // The whole document is replaced by a one-page error page, so neither the patient nor
            // the professional from the sample attendance appears.
            Assert.Equal(1, Pdf.Paginas(pdf));
            Assert.DoesNotContain(Amostras.NomeBeneficiario, conteudo);
            Assert.DoesNotContain(Amostras.NomeProfissional, conteudo);
        }

        [Fact]
        public void Assinatura_que_nao_pode_ser_impressa_nao_leva_imagem()
        {
            var atendimento = Amostras.AtendimentoClinica();
            var laudo = new Laudo(atendimento, atendimento.DataAtendimento, "<p>NORMALTESTE</p>",
                new List<LaudoResponsavel> { new LaudoResponsavel { PodeImprimirAssinatura = false, AssinaturaUsuarioMed = new AssinaturaUsuarioMed { UsuarioMed = Amostras.Profissional(), Imagem = Pdf.Assinatura } } }, "LAUDO1", null);

            var conteudo = Pdf.Conteudo(_servico.GerarLaudoPdf(atendimento, new List<Laudo> { laudo }, 1));

            Assert.Contains(Amostras.NomeProfissional, conteudo);
            Assert.DoesNotContain(" Do", conteudo);
        }
    }
}
