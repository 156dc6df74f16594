/*
 * Renders a list of attendance records into a landscape A4 PDF and returns its bytes. GerarPdf
 * opens the document and stores its direct content and a ColumnText in two thread-static fields.
 * It then calls Cabecalho to draw the title, subtitle and column headers, and writes one row of
 * absolute-positioned text per record, repeating the header on each new page. The isReportProducao
 * flag picks the layout: the production layout shows a value from ReturnValorColumn plus a
 * separate transfer column, while the other layout shows only the transfer value.
 */
using Pelnerex.Clinic.Domain.Model.View;
using Pelnerex.Clinic.Pdf.Util;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    /// <summary>
    /// Has no instance state; all work goes through static members that share the two fields below.
    /// </summary>
    public class ProducaoAtendimentoPdf
    {
        /// <summary>
        /// Both fields are assigned at the start of each GerarPdf call and read by Cabecalho, so
        /// Cabecalho must only run after they are set. [ThreadStatic] gives every thread its own
        /// copy, so calls on different threads do not overwrite each other's content byte or
        /// column.
        /// </summary>
        [ThreadStatic]
        private static PdfContentByte _cb;
        [ThreadStatic]
        private static ColumnText _ct;

        /// <summary>
        /// inicio and fim are only printed in the subtitle; they do not filter atendimentos, whose
        /// rows are written in list order.
        /// </summary>
        public static byte[] GerarPdf(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos, bool isReportProducao)
        {
            try
            {
                // A4 rotated gives a landscape page of 842 by 595 points. All text below is placed
                // at absolute coordinates through the direct content, so the 30/30/50/30 margins
                // do not constrain it.
                Document document = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
                MemoryStream memoryStream = new MemoryStream();
                PdfWriter writer = PdfWriter.GetInstance(document, memoryStream);
                document.AddTitle("Produção");
                document.AddAuthor("Fornecedor Exemplo");
                document.Open();

                // These must be set before the first Cabecalho call, because Cabecalho draws only
                // through these fields.
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);

                Cabecalho(inicio, fim, atendimentos, isReportProducao);

                // Rows start at the header baseline of y 525. The position is lowered before
                // drawing, so the first row sits at 510 and each following row is 15 points lower.
                int posicaoItem = 525;
                int count = 0;

                foreach (var item in atendimentos)
                {
                    count++;
                    // count reaches 35 on the 35th item of a page, so each page holds 34 rows.
                    // That item moves to a new page, which gets the header again, and it becomes
                    // row 1 there. With 34 rows, the lowest baseline is 525 - 34 * 15 = 15.
                    if (count == 35)
                    {
                        document.NewPage();

                        Cabecalho(inicio, fim, atendimentos, isReportProducao);

                        posicaoItem = 525;
                        count = 1;
                    }

                    posicaoItem -= 15; // ESPAÇADO DE UMA 15 EM 15 LINHAS

                    // 1. Data
                    _cb.BeginText();
                    // Every cell opens its own text block, sets Helvetica 8 and places its text at
                    // a fixed x on the row's baseline. The x values match the header positions
                    // drawn in Cabecalho.
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(10, posicaoItem);
                    _cb.ShowText(item.DataAtendimento.ToString("dd/MM/yyyy HH:mm"));
                    _cb.EndText();

                    // 2. Nome
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(80, posicaoItem);
                    _cb.ShowText(item.Beneficiario.Nome.Truncate(31));
                    _cb.EndText();

                    // 3. Email
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(220, posicaoItem);
                    _cb.ShowText(item.Beneficiario.Email.Truncate(23) ?? string.Empty);
                    _cb.EndText();

                    // 4. Tel. Residencial
                    var telefoneResidencialFormatado = string.Empty;
                    if (!string.IsNullOrEmpty(item.Beneficiario.TelefoneResidencial))
                    {
                        // The length test is made on the raw value, but parsing uses the unmasked
                        // digits. For example, 1133334444 formats as " (11) 3333-4444". A value
                        // whose digits do not parse as a long prints unformatted.
                        long telefoneResidencialNumero;
                        telefoneResidencialFormatado = item.Beneficiario.TelefoneResidencial.Length >= 10 && long.TryParse(item.Beneficiario.TelefoneResidencial.RemoveMask(), out telefoneResidencialNumero)
                            ? string.Format(@"{0: (##) ####-####}", telefoneResidencialNumero)
                            : item.Beneficiario.TelefoneResidencial;
                    }
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(310, posicaoItem);
                    _cb.ShowText(telefoneResidencialFormatado);
                    _cb.EndText();

                    // 5. Tel Celular
                    var telefoneCelularFormatado = string.Empty;
                    // Uses the same rule as the residential phone, but with a five-digit middle
                    // group, so 11987654321 becomes " (11) 98765-4321".
                    if (!string.IsNullOrEmpty(item.Beneficiario.TelefoneCelular))
                    {
                        long telefoneCelularNumero;
                        telefoneCelularFormatado = item.Beneficiario.TelefoneCelular.Length >= 10 && long.TryParse(item.Beneficiario.TelefoneCelular.RemoveMask(), out telefoneCelularNumero)
                            ? string.Format(@"{0: (##) #####-####}", telefoneCelularNumero)
                            : item.Beneficiario.TelefoneCelular;
                    }
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(390, posicaoItem);                    
                    _cb.ShowText(telefoneCelularFormatado);
                    _cb.EndText();

                    // 6. Convênio
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(460, posicaoItem);
                    // A record without a Convenio prints an empty cell instead of throwing.
                    _cb.ShowText(item.Convenio?.Nome.Truncate(10) ?? string.Empty);
                    _cb.EndText();

                    // 7. Procedimento
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(520, posicaoItem);
                    _cb.ShowText(item.Exame.Codigo.Truncate(28));
                    _cb.EndText();

                    // 8. Status
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(675, posicaoItem);
                    // A record without an Agenda leaves the status cell empty.
                    _cb.ShowText(item.Agenda?.StatusAgendamento.GetDescription() ?? string.Empty);
                    _cb.EndText();

                    // 9. Valor
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                    _cb.SetTextMatrix(720, posicaoItem);
                    // In the production layout, this column shows the value from
                    // ReturnValorColumn. In the transfer layout, it shows ValorTotalRepasse, which
                    // matches the header Cabecalho picks with the same flag.
                    _cb.ShowText(isReportProducao ? ReturnValorColumn(item) : item.ValorTotalRepasse.ToString());
                    _cb.EndText();

                    // Only the production layout has the extra column at x 765, which holds the
                    // transfer value.
                    if (isReportProducao)
                    {
                        // 10. Valor Repasse
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
                        _cb.SetTextMatrix(765, posicaoItem);
                        _cb.ShowText(item.ValorTotalRepasse.ToString());
                        _cb.EndText();
                    }
                }

                // Closing the document finishes writing the PDF into memoryStream. ToArray still
                // works on a MemoryStream after it is closed, so the bytes can be read here.
                document.Close();

                return memoryStream.ToArray();
            }
            catch (Exception err)
            {
                // Any failure yields an error PDF instead of throwing to the caller.
                return PdfUtil.GerarPdf(err);
            }

        }

        /// <summary>
        /// Draws the page header through the shared fields. GerarPdf calls it once for the first
        /// page and again after every page break, so the header sits at the same position on each
        /// page.
        /// </summary>
        private static void Cabecalho(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos, bool isReportProducao)
        {
            // The same flag that picks the title also picks the value columns, in both this header
            // and the rows.
            var tituloReport = isReportProducao ? "PRODUÇÃO DE ATENDIMENTOS" : "RELATÓRIO DE REPASSE";

            // escreve o titulo
            _ct.SetSimpleColumn(new Phrase(new Chunk(tituloReport, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 15, Font.NORMAL))), 255, 580, 570, 50, 15, Element.ALIGN_CENTER);
            // SetSimpleColumn takes the phrase, the corners (255, 580) and (570, 50), a 15-point
            // leading and centre alignment. Go then writes the phrase down from the column's top
            // edge.
            _ct.Go();

            // escreve o subtítulo
            var subtitulo = $"{atendimentos.FirstOrDefault()?.ProfissionalExecutante.Nome} - Período: {inicio.ToString("dd/MM/yyyy")} a {fim.ToString("dd/MM/yyyy")}";
            // The subtitle names one professional, taken from the first record. For an empty list,
            // the null-conditional makes that name blank, and only the period is shown.
            _ct.SetSimpleColumn(new Phrase(new Chunk(subtitulo, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12, Font.NORMAL))), 150, 560, 700, 50, 15, Element.ALIGN_CENTER);
            _ct.Go();

            // escreve os cabeçalhos                        
            // 1. Data de atendimento
            _cb.BeginText();
            // Headers use bold Helvetica 10 on the baseline y 525, which is also where row
            // positioning starts before its first 15-point step.
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(10, 525);
            _cb.ShowText("Dt. Atendim.");
            _cb.EndText();

            // 2. Nome
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(80, 525);
            _cb.ShowText("Paciente");
            _cb.EndText();

            // 2. Nome
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(80, 525);
            _cb.ShowText("Paciente");
            _cb.EndText();

            // 3. Email
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(220, 525);
            _cb.ShowText("E-mail");
            _cb.EndText();

            // 4. Tel. Residencial
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(310, 525);
            _cb.ShowText("Tel. Residencial");
            _cb.EndText();

            // 5. Tel Celular
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(390, 525);
            _cb.ShowText("Tel. Celular");
            _cb.EndText();

            // 6. Convênio
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(460, 525);
            _cb.ShowText("Convênio");
            _cb.EndText();

            //7. Exame
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(520, 525);
            _cb.ShowText("Procedimento");
            _cb.EndText();

            //8. Status do Agendamento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(675, 525);
            _cb.ShowText("Status");
            _cb.EndText();

            //9. Valor Procedimento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(720, 525);
            // The label of column 9 follows the flag in the same way as the row values written in
            // GerarPdf.
            _cb.ShowText(isReportProducao ? "Valor" : "Valor Repasse");
            _cb.EndText();

            if (isReportProducao)
            {
                //10. Repasse Profissional
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
                _cb.SetTextMatrix(765, 525);
                _cb.ShowText("Valor Repasse");
                _cb.EndText();
            }
        }

        /// <summary>
        /// Picks the value by priority: the financial movement's final value when one exists,
        /// otherwise the procedure's listed value, otherwise an empty cell. Values are formatted
        /// with plain ToString, so the current culture decides the decimal separator.
        /// </summary>
        private static string ReturnValorColumn(ProducaoAtendimentoView atendimento)
        {
            if (atendimento.MovimentacaoFinanceira != null)
                return atendimento.MovimentacaoFinanceira.ValorFinal.ToString();

            if (atendimento.ExameProcedimento != null)
                return atendimento.ExameProcedimento.Valor.ToString();
            else
                return string.Empty;
        }

    }
}
