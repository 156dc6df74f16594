/*
 * Builds a landscape A4 cash-flow report as PDF bytes from a list of per-period rows, drawing
 * every band, label and value at absolute coordinates on the writer's direct content. GerarPdf
 * opens the document and draws the column header through Cabecalho. It then draws a summary block
 * from totals over the whole list, and one line per row through Conteudo. The finished bytes go to
 * PdfUtil.GerarPaginacao. All drawing objects and the vertical cursor Altura live in static
 * fields, so a lock serializes calls, and assigning Altura a value of 15 or less starts a new page
 * and redraws the header.
 */
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class RelatorioFluxoCaixaPdf
    {
        /// <summary>
        /// GerarPdf creates these anew on each call, and Cabecalho and Conteudo read them; because
        /// they are static, the lock in GerarPdf is what keeps two reports from drawing into one
        /// document.
        /// </summary>
        private static Document _doc;
        private static MemoryStream _output;
        private static PdfContentByte _cb;
        private static ColumnText _ct;
        private static int _posYInicioAtual;
        private static string _titulo;
        private static readonly object _lock = new object();

        /// <summary>
        /// Page counter: GerarPdf sets it to 1 before the first header, and the Altura setter
        /// raises it on each break; Cabecalho picks its y positions from it.
        /// </summary>
        private static int _numberPages = 0;

        private static decimal soma;
        /// <summary>
        /// GerarPdf overwrites these summary totals with sums over the list before drawing the
        /// summary, so values left by a previous call never reach the printout; Conteudo adds to
        /// them afterwards, and nothing drawn reads them after that.
        /// </summary>
        private static int quantDespesa = 0;
        private static int quantReceita = 0;

        private static decimal saldoDespesa = 0;
        private static decimal saldoReceita = 0;
        private static decimal saldo = 0;

        /// <summary>
        /// Vertical cursor in points from the page bottom and also the page-break trigger: a value
        /// of 15 or less calls NewPage, counts the page, resets to AlturaMax and runs Cabecalho,
        /// which leaves the cursor at 505 on page two onward. Values above 15 are only stored, so
        /// the first assignment in GerarPdf, made before _doc exists, never touches the document.
        /// </summary>
        private static int Altura
        {
            get
            {
                return _altura;
            }
            set
            {
                _altura = value;
                if (_altura > 15)
                    return;

                _doc.NewPage();
                _numberPages++;
                // 580 is above 15, so this nested assignment returns at once instead of recursing,
                // and Cabecalho then overwrites it.
                Altura = AlturaMax;
                Cabecalho();
            }
        }
        private const int AlturaMax = 580;
        private static int _altura;

        public static byte[] GerarPdf(List<FluxoCaixaViewModel> fluxoCaixa, string tipoData)
        {
            // Every helper reads the shared static fields, so only one report is built at a time.
            lock (_lock)
            try
            {
                Altura = AlturaMax;

                // A4 turned to landscape, about 842 by 595 points; direct-content drawing below
                // uses absolute coordinates and ignores these margins.
                _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);

                _output = new MemoryStream();

                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("RELATÓRIO DE FLUXO DE CAIXA");
                _doc.Open();

                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);
                // Set before Cabecalho so the first header uses the page-one positions 500, 485
                // and 450.
                _numberPages = 1;

                Cabecalho();

                int posX = 43;
                // Summary baseline: labels print at 518 and values 10 points lower, at 508.
                Altura = 518;

                // With an empty list every sum is zero and saldo falls back to 0.
                saldoReceita = fluxoCaixa.Sum(x => x.ValorReceitas);
                saldoDespesa = fluxoCaixa.Sum(x => x.ValorDespesas);
                quantReceita = fluxoCaixa.Sum(x => x.QuantidadeReceitas);
                quantDespesa = fluxoCaixa.Sum(x => x.QuantidadeDespesas);
                // The total balance is the last row's closing value rather than a sum, so the
                // list's order decides which row supplies it.
                saldo = fluxoCaixa.LastOrDefault()?.ValorFinal ?? 0;

                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 17);
                _cb.LineTo(850, Altura + 19);
                _cb.LineTo(850, Altura + 8);
                _cb.LineTo(0, Altura + 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);

                _ct.SetSimpleColumn(new Phrase(new Chunk("RESUMO", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))), 0, Altura + 25, 850, 15, 15, Element.ALIGN_CENTER);
                _ct.Go();

                _cb.BeginText();
                // posX advances by 50, 65, 100, 165, 95, 95 and 105 across the seven summary
                // fields, and each label adds its own offset; for example SALDO INICIAL sits at 43
                // + 50 + 65 + 70 = 228.
                posX += 50;
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura);
                _cb.ShowText("PERÍODO");
                // With an empty list both dates are null, so the period prints as only the
                // connector between them.
                var dataInicial = fluxoCaixa.FirstOrDefault()?.DataMovimentacao;
                var dataFinal = fluxoCaixa.LastOrDefault()?.DataMovimentacao;
                var periodo = $"{dataInicial} á {dataFinal}";
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura - 10);
                _cb.ShowText(periodo);
                _cb.EndText();

                posX += 65;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX + 70, Altura);
                _cb.ShowText("SALDO INICIAL");
                _cb.EndText();

                var primeiro = fluxoCaixa.FirstOrDefault();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 70, Altura - 10);
                // The opening balance is the first row's ValorInicial; "C" formats it as currency
                // in the current culture.
                _cb.ShowText((primeiro?.ValorInicial ?? 0).ToString("C"));
                _cb.EndText();

                posX += 100;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX + 70, Altura);
                _cb.ShowText("QTD RECEITA");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 87, Altura - 10);
                _cb.ShowText(quantReceita.ToString());
                _cb.EndText();

                posX += 165;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura);
                _cb.ShowText("SALDO RECEITA");
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 1, Altura - 10);
                _cb.ShowText(saldoReceita.ToString("C"));
                _cb.EndText();

                posX += 95;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura);
                _cb.ShowText("QTD DESPESA");
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 17, Altura - 10);
                _cb.ShowText(quantDespesa.ToString());
                _cb.EndText();

                posX += 95;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura);
                _cb.ShowText("SALDO DESPESA");
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 1, Altura - 10);
                _cb.ShowText(saldoDespesa.ToString("C"));
                _cb.EndText();

                posX += 105;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura);
                _cb.ShowText("SALDO TOTAL");
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 1, Altura - 10);
                _cb.ShowText(saldo.ToString("C"));
                _cb.EndText();

                // Replaces the 450 left by Cabecalho; Conteudo subtracts 15 before each row, so
                // the first row lands at 475.
                Altura = 490;

                Conteudo(fluxoCaixa);

                _doc.Close();

                // Closing the document flushes it into _output; those bytes are passed to
                // PdfUtil.GerarPaginacao with false, and its result is returned as an array.
                return PdfUtil.GerarPaginacao(_output.ToArray(), false).ToArray();
            }
            catch (System.Exception e)
            {
                // Failures are written to the console and rethrown with the original stack, and
                // the lock is released as the exception leaves the lock block.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Draws one line per item in seven fixed columns, at x = 55, 195, 325, 425, 575, 655 and
        /// 755, moving the cursor down 15 points per row. Traced on page one: starting at 490, rows
        /// land at 475 down to 25, which is 31 rows. The 32nd decrement gives 10, so a new page
        /// opens and that row prints at 505, after which 33 rows fit on each page.
        /// </summary>
        private static void Conteudo(List<FluxoCaixaViewModel> fluxosCaixa)
        {
            int count = 0;
            foreach (var fluxo in fluxosCaixa)
            {
                // The decrement comes first, so when it drops to 15 or below the setter has
                // already opened the new page and moved the cursor before any part of this row is
                // drawn.
                Altura -= 15;
                // The x cursor for the current row.
                int posX = 45;

                count++;
                // Every second row gets a light gray band from Altura - 5 to Altura + 8; count is
                // not reset at a page break, so the shading keeps alternating across pages.
                if (count % 2 == 0)
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, Altura + 8);
                    _cb.LineTo(850, Altura + 8);
                    _cb.LineTo(850, Altura - 5);
                    _cb.LineTo(0, Altura - 5);
                    _cb.Fill();
                    // Text is painted with the fill color, so fill is set back to black before the
                    // row's text.
                    _cb.SetRgbColorFill(0, 0, 0);
                }

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 10, Altura);
                _cb.ShowText(fluxo.DataMovimentacao);
                _cb.EndText();
                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 50, Altura);
                _cb.ShowText(fluxo.ValorInicial.ToString("C"));
                _cb.EndText();
                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 80, Altura);
                _cb.ShowText(fluxo.QuantidadeReceitas.ToString());
                _cb.EndText();
                posX += 200;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX - 20, Altura);
                _cb.ShowText(fluxo.ValorReceitas.ToString("C"));
                _cb.EndText();
                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 30, Altura);
                _cb.ShowText(fluxo.QuantidadeDespesas.ToString());
                _cb.EndText();
                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 10, Altura);
                _cb.ShowText(fluxo.ValorDespesas.ToString("C"));
                _cb.EndText();
                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 10, Altura);
                _cb.ShowText(fluxo.ValorFinal.ToString("C"));
                _cb.EndText();

                quantReceita += fluxo.QuantidadeReceitas;
                quantDespesa += fluxo.QuantidadeDespesas;
                saldoDespesa += fluxo.ValorDespesas;
                saldoReceita += fluxo.ValorReceitas;
                saldo = saldoReceita + saldoDespesa;
            }
        }

        /// <summary>
        /// Draws the page title through PdfUtil.AddTitulo, a gray DETALHES band and the seven
        /// column labels, then leaves Altura where the next row is measured from. Page one, which
        /// sits below the summary, uses 500 and 485 and ends at 450; later pages use 530 and 515
        /// and end at 505. Every value assigned here is above 15, so none of them triggers another
        /// break.
        /// </summary>
        private static void Cabecalho()
        {
            PdfUtil.AddTitulo(_ct, _doc.PageSize, "RELATÓRIO DE FLUXO DE CAIXA");

            if (_numberPages >= 2)
                Altura = 530;
            else
                Altura = 500;

            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, Altura + 3);
            _cb.LineTo(850, Altura + 3);
            _cb.LineTo(850, Altura - 7);
            _cb.LineTo(0, Altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);

            _ct.SetSimpleColumn(new Phrase(new Chunk("DETALHES", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))), 0, Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();

            int posX = 45;

            // The label baseline sits 15 points below the band's reference height.
            if (_numberPages >= 2)
                Altura = 515;
            else
                Altura = 485;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, Altura);
            _cb.ShowText("PERÍODO MOVIMENTAÇÃO");
            _cb.EndText();
            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 50, Altura);
            _cb.ShowText("SALDO INICIAL");
            _cb.EndText();
            posX += 200;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX - 40, Altura);
            _cb.ShowText("QTD RECEITA");
            _cb.EndText();
            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX - 20, Altura);
            _cb.ShowText("SALDO RECEITA");
            _cb.EndText();
            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, Altura);
            _cb.ShowText("QTD DESPESAS");
            _cb.EndText();
            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, Altura);
            _cb.ShowText("SALDO DESPESAS");
            _cb.EndText();
            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, Altura);
            _cb.ShowText("SALDO FINAL");
            _cb.EndText();

            // On later pages Cabecalho runs inside the row decrement that caused the break, so 505
            // is where that row gets drawn; on page one GerarPdf replaces 450 with its own 490.
            if (_numberPages >= 2)
            {
                Altura = 505;
                return;
            }

            Altura = 450;
        }
    }
}
