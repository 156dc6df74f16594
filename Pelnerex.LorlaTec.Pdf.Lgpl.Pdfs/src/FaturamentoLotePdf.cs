/*
 * Builds an A4 PDF report for a billing batch in memory and returns its bytes. GerarPdf puts the
 * document, writer, direct content and column into the thread-static fields, then calls
 * PrintCabecalho, PrintResumoLote and PrintGuias in that order, each drawing at absolute point
 * coordinates measured from the page's bottom-left. PrintGuias tracks the current row height in
 * _altura and asks VerificaLimitePagina before rows, which starts a new page and redraws the
 * header when the height reaches the bottom. Any exception produces a PDF from PdfUtil.GerarPdf(e)
 * instead of propagating.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.IO;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Static, thread-scoped PDF renderer; callers use only GerarPdf, since the private Print
    /// methods depend on the fields it sets up first.
    /// </summary>
    public class FaturamentoLotePdf
    {
        /// <summary>
        /// All drawing state is static per thread and is rebuilt on every GerarPdf call. Each
        /// thread has its own copy of these fields, so concurrent calls do not share state.
        /// </summary>
        [ThreadStatic] private static Document _doc;
        /// <summary>
        /// Receives the PDF bytes; read with ToArray only after the document is closed.
        /// </summary>
        [ThreadStatic] private static MemoryStream _output;
        [ThreadStatic] private static PdfWriter _writer;
        [ThreadStatic] private static PdfContentByte _cb;
        [ThreadStatic] private static ColumnText _ct;
        /// <summary>
        /// Baseline y, in points, of the next guide row; set to 690 by PrintGuias and to 750 after
        /// a page break.
        /// </summary>
        [ThreadStatic] private static int _altura;

        public static byte[] GerarPdf(Dominio.Entidades.FaturamentoLote faturamentoLote, List<Dominio.Entidades.GuiaSpSadt> guiasSpSadt)
        {
            try
            {
                // A4 is about 595 by 842 points; the margins affect only flowing content, not the
                // direct-content drawing used below.
                _doc = new Document(PageSize.A4, 30F, 30F, 50F, 30F);
                _output = new MemoryStream();
                // Binds the writer to the document and stream; this has to happen before Open.
                _writer = PdfWriter.GetInstance(_doc, _output);
                // Title and author are set before Open, while the document still accepts metadata.
                _doc.AddTitle("Faturamento Lote " + faturamentoLote.Id);
                _doc.AddAuthor("Exemplo Sistemas");
                _doc.Open();

                // Direct content draws at absolute positions; the 0.5 line width applies to the
                // header box and both gray bars.
                _cb = _writer.DirectContent;
                _cb.SetLineWidth(0.5F);
                // One ColumnText is reused for both section titles.
                _ct = new ColumnText(_cb);

                // Order matters: header and summary sit at fixed heights on the first page, and
                // PrintGuias starts below them at 690.
                PrintCabecalho(faturamentoLote);
                PrintResumoLote(faturamentoLote);
                PrintGuias(faturamentoLote, guiasSpSadt);

                // Close flushes the last page into _output, so ToArray must follow it.
                _doc.Close();

                return _output.ToArray();
            }
            catch (Exception e)
            {
                // Any failure, including a null navigation property, still yields PDF bytes for
                // the caller.
                return Pelnerex.Pdf.Dominio.PdfUtil.GerarPdf(e);
            }
        }

        /// <summary>
        /// Draws the title at y 810 and a box around the contractor and insurer line at y 780;
        /// VerificaLimitePagina calls it again on every new page.
        /// </summary>
        private static void PrintCabecalho(Dominio.Entidades.FaturamentoLote faturamentoLote)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12F);
            _cb.SetTextMatrix(180F, 810F); _cb.ShowText("RELATÓRIO DE FATURAMENTO DO LOTE");
            _cb.EndText();

            // Box from y 770 to 795, enclosing the 780 baseline below.
            _cb.Rectangle(0, 770, 770, 25);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9F);
            _cb.SetTextMatrix(100F, 780F); _cb.ShowText("Contratado: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9F);
            // Label in regular type, value in bold on the same baseline; the name is cut to 48
            // characters to fit before the insurer column at x 400.
            _cb.SetTextMatrix(150F, 780F); _cb.ShowText(faturamentoLote.Faturamento.Contratado.Nome.Truncate(48));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9F);
            _cb.SetTextMatrix(400F, 780F); _cb.ShowText("Convênio: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9F);
            _cb.SetTextMatrix(445F, 780F); _cb.ShowText(faturamentoLote.Faturamento.Convenio.Nome.Truncate(28));
            _cb.EndText();
        }

        /// <summary>
        /// Draws a gray bar from y 745 to 760 titled by ColumnText, then five label/value pairs
        /// with labels at y 735 and values at y 725, each value shifted 5 points right of its
        /// label.
        /// </summary>
        private static void PrintResumoLote(Dominio.Entidades.FaturamentoLote faturamentoLote)
        {
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, 760);
            _cb.LineTo(850, 760);
            _cb.LineTo(850, 745);
            _cb.LineTo(0, 745);
            // Fills the bar with gray 210 and strokes its outline.
            _cb.FillStroke();

            // Text uses the fill color, so it is reset to black before any writing.
            _cb.SetRgbColorFill(0, 0, 0);
            // SetSimpleColumn normalizes the corners, so the column spans y 15 to 765; with
            // leading 15 the first baseline lands near 750, inside the bar, and alignment 1
            // centers it across x 0 to 600.
            _ct.SetSimpleColumn(new Phrase(new Chunk("RESUMO DO LOTE", FontFactory.GetFont("Courier-Bold", 9, 0))), 0, 765, 600, 15, 15, 1);
            _ct.Go();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
            _cb.SetTextMatrix(115F, 735F);
            _cb.ShowText("Nº Lote");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
            _cb.SetTextMatrix(120F, 725F);
            _cb.ShowText(faturamentoLote.NumeroLote);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
            _cb.SetTextMatrix(170F, 735F); _cb.ShowText("Data do Faturamento");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
            _cb.SetTextMatrix(175F, 725F);
            _cb.ShowText(faturamentoLote.Faturamento.DataFaturamento.ToString("dd/MM/yyyy"));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
            _cb.SetTextMatrix(270F, 735F); _cb.ShowText("Periodo Inicial");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
            _cb.SetTextMatrix(275F, 725F);
            _cb.ShowText(faturamentoLote.Faturamento.PeriodoInicial.ToString("dd/MM/yyyy"));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
            _cb.SetTextMatrix(350F, 735F); _cb.ShowText("Periodo Final");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
            _cb.SetTextMatrix(355F, 725F);
            _cb.ShowText(faturamentoLote.Faturamento.PeriodoFinal.ToString("dd/MM/yyy"));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
            _cb.SetTextMatrix(420F, 735F); _cb.ShowText("Valor Total");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
            _cb.SetTextMatrix(425F, 725F);
            // "N" adds group separators and uses the culture's default decimal digits.
            _cb.ShowText(faturamentoLote.Faturamento.ValorTotal.ToString("N"));
            _cb.EndText();
        }

        /// <summary>
        /// Lists each guide with its executed procedures and a per-guide subtotal, under a gray bar
        /// from y 700 to 715 titled like the summary.
        /// </summary>
        private static void PrintGuias(Dominio.Entidades.FaturamentoLote faturamentoLote, List<Dominio.Entidades.GuiaSpSadt> guiasSpSadt)
        {
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, 715);
            _cb.LineTo(850, 715);
            _cb.LineTo(850, 700);
            _cb.LineTo(0, 700);
            _cb.FillStroke();

            _cb.SetRgbColorFill(0, 0, 0);
            _ct.SetSimpleColumn(new Phrase(new Chunk("GUIAS", FontFactory.GetFont("Courier-Bold", 9, 0))), 0, 720, 600, 15, 15, 1);
            _ct.Go();

            // First guide row starts 10 points under the bar.
            _altura = 690;

            // Example with two procedures starting at 690: guide header at 690, column headings at
            // 680, procedures at 670 and 660, subtotal at 645, next guide at 625.
            foreach (var g in guiasSpSadt)
            {
                // The page check runs before each guide header and each procedure row; the column
                // headings and the subtotal rely on those checks.
                VerificaLimitePagina(faturamentoLote);
                // Per-guide subtotal, reset for every guide.
                decimal total = 0;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(10F, _altura); _cb.ShowText("Guia Prestador: ");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(75F, _altura); _cb.ShowText(g.NumeroGuiaPrestador.Truncate(14));
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(135F, _altura); _cb.ShowText("Guia Operadora: ");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(200F, _altura); _cb.ShowText(g.AtendimentoClinica.NumeroGuiaOperadora.Truncate(14)??string.Empty);
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(265F, _altura); _cb.ShowText("Paciente: ");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                // If BeneficiarioConvenio is null the card part becomes null, which concatenation
                // treats as empty, leaving " " followed by the name.
                _cb.SetTextMatrix(305F, _altura); _cb.ShowText(g.BeneficiarioConvenio?.NumeroCartao.Truncate(20) + " " + g.Beneficiario.Nome.Truncate(45));
                _cb.EndText();

                // Column headings go one row below the guide header.
                _altura -= 10;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(10F, _altura); _cb.ShowText("Data Execução ");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(70F, _altura); _cb.ShowText("Procedimento ");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(265F, _altura); _cb.ShowText("Qtd.");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(285F, _altura); _cb.ShowText("V. Unitário");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                _cb.SetTextMatrix(340F, _altura); _cb.ShowText("V. Total");
                _cb.EndText();

                foreach (var p in g.ProcedimentosExecutados)
                {
                    // Moving down before the check means the row about to be drawn is the one
                    // tested against the bottom.
                    _altura -= 10;

                    VerificaLimitePagina(faturamentoLote);

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                    _cb.SetTextMatrix(10F, _altura); _cb.ShowText(p.DataExecucaoFinal.ToString("dd/MM/yyyy"));
                    _cb.EndText();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                    _cb.SetTextMatrix(70F, _altura); _cb.ShowText(p.ProcedimentoSolicitado.Procedimento.Sinonimo.Truncate(45));
                    _cb.EndText();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                    // With "####" a quantity of 0 prints as an empty string; 3 prints as "3".
                    _cb.SetTextMatrix(265F, _altura); _cb.ShowText(p.QuantidadeExecutada.ToString("####"));
                    _cb.EndText();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                    _cb.SetTextMatrix(285F, _altura); _cb.ShowText(p.ValorUnitario.ToString("N"));
                    _cb.EndText();

                    // Adds each procedure's stored ValorTotal; it is not recomputed from quantity
                    // times unit value.
                    total += p.ValorTotal;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7F);
                    _cb.SetTextMatrix(340F, _altura); _cb.ShowText(p.ValorTotal.ToString("N"));
                    _cb.EndText();
                }

                // 15 points below the last procedure row, or below the headings when there are
                // none.
                _altura -= 15;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
                _cb.SetTextMatrix(10F, _altura); _cb.ShowText("Sub Total: ");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7F);
                _cb.SetTextMatrix(340F, _altura); _cb.ShowText(total.ToString("N"));
                _cb.EndText();

                // 20-point gap before the next guide.
                _altura -= 20;
            }
        }

        /// <summary>
        /// At or below y 30, the bottom margin, starts a new page, resets the row height to 750 and
        /// redraws only the header; the summary and section bars appear on the first page alone.
        /// </summary>
        private static void VerificaLimitePagina(Dominio.Entidades.FaturamentoLote faturamentoLote)
        {
            if (_altura <= 30)
            {
                _doc.NewPage();
                _altura = 750;
                PrintCabecalho(faturamentoLote);
            }
        }
    }
}
