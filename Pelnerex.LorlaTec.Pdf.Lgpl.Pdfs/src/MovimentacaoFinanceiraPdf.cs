/*
 * Builds a landscape A4 report of financial movements: a summary band with the period, the item
 * count and the sum of ValorFinal, then one row per item under column headers. All drawing state
 * is static, and the lock on _sync lets one GerarPdf call run at a time. Rows are placed through
 * the Altura property, whose setter adds a page and redraws the headers through Cabecalho once the
 * y position reaches 15 or less. The finished bytes go to PdfUtil.GerarPaginacao with false, and
 * its result is returned.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Pdf.Dominio;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class MovimentacaoFinanceiraPdf
    {
        private static readonly object _sync = new object();
        private static Document _doc;
        private static MemoryStream _output;
        private static PdfContentByte _cb;
        private static ColumnText _ct;
        private static int _posYInicioAtual;
        private static string _titulo;
        /// <summary>
        /// Value Altura is reset to on a page break, before Cabecalho lowers it again.
        /// </summary>
        private const int AlturaMax = 580;
        private static int _altura;
        private static int _numberPages;
        /// <summary>
        /// Static and shared, like the rest of the drawing state, so calls to GerarPdf are
        /// serialized.
        /// </summary>
        private static decimal soma;

        public static byte[] GerarPdf(List<MovimentacaoFinanceira> movimentacaoFinanceira, DateTime inicioMovimentacao, DateTime fimMovimentacao, string titulo)
        {
            // The lock covers the whole try/catch, so the static fields are written and read by
            // one caller at a time. The lock is released even when the exception is rethrown.
            lock (_sync)
            try
            {
                _titulo = titulo;
                // This runs through the Altura setter before _doc exists. 580 is above 15, so the
                // setter returns before touching _doc; a value of 15 or less here would need the
                // document first.
                Altura = AlturaMax;
                _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);


                _output = new MemoryStream();
                var pdfWriter = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("RELATÓRIO DE " + titulo);
                _doc.Open();

                _cb = pdfWriter.DirectContent;
                _cb.SetLineWidth(0.5f);

                _ct = new ColumnText(_cb);

                // Reset on each call because Cabecalho chooses its y positions from it:
                // 500/485/450 on page 1, 530/515/505 on later pages.
                _numberPages = 1;
                Cabecalho();
                var posX = 43;
                // The summary appears on page 1 only. A grey band sits around y 525 to 537 under
                // the 'RESUMO' heading, labels are at y 518 and values 10 points lower.
                Altura = 518;

                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 17);
                _cb.LineTo(850, Altura + 19);
                _cb.LineTo(850, Altura + 8);
                _cb.LineTo(0, Altura + 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);

                _ct.SetSimpleColumn(
                    new Phrase(new Chunk("RESUMO " + titulo, FontFactory.GetFont("Courier-Bold", 9, 0))), 0,
                    Altura + 25, 850, 15, 15, Element.ALIGN_CENTER);
                _ct.Go();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                // posX advances inside the call, so PERÍODO starts at x 293. QUANTIDADE follows at
                // 413 and VALOR TOTAL at 493.
                _cb.SetTextMatrix((posX += 250), Altura);
                _cb.ShowText("PERÍODO");

                var periodo = inicioMovimentacao.ToString("dd/MM/yyyy") + " á " + fimMovimentacao.ToString("dd/MM/yyyy");
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura - 10);
                _cb.ShowText(periodo);
                _cb.EndText();

                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX + 20, Altura);
                _cb.ShowText("QUANTIDADE");
                _cb.EndText();

                var quantidade = movimentacaoFinanceira.Count;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 37, Altura - 10);
                _cb.ShowText(quantidade.ToString());
                _cb.EndText();

                posX += 100;

                // An empty list gives a count of 0, a total of 0 in currency form, and no rows
                // from Conteudo. "C" formats with the current culture.
                soma = movimentacaoFinanceira.Sum(a => a.ValorFinal);

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX, Altura);
                _cb.ShowText("VALOR TOTAL");

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 1, Altura - 10);
                _cb.ShowText(soma.ToString("C"));
                _cb.EndText();

                // The first row lands at 475 because Conteudo subtracts 15 before each row.
                Altura = 490;
                Conteudo(movimentacaoFinanceira);
                _doc.Close();
                
                // Close must come before ToArray so the writer has flushed every page into
                // _output.
                return PdfUtil.GerarPaginacao(_output.ToArray(), false).ToArray();
            }
            catch (Exception e)
            {
                // The exception is printed and rethrown with `throw;`, which keeps its stack
                // trace.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Current y for the next line. Every assignment, including Conteudo's -= 15, passes
        /// through this setter. At 15 or less it adds a page and bumps _numberPages, and Cabecalho
        /// leaves the value at 505, so the row that caused the break is drawn at 505 on the new
        /// page. Worked: page 1 rows run 475, 460, ..., 25 (31 rows), and each later page runs 505
        /// down to 25 (33 rows).
        /// </summary>
        private static int Altura
        {
            get => _altura;
            set
            {
                _altura = value;

                if (_altura > 15) return;

                _doc.NewPage(); //adcionar uma página
                _numberPages++;
                // 580 is above 15, so this recursive set returns at once instead of adding another
                // page.
                Altura = AlturaMax; //Resetar o Y para o tamanho máximo
                Cabecalho();
            }
        }

        /// <summary>
        /// Draws the title through PdfUtil.AddTitulo, a grey band with 'DETALHES' and the column
        /// labels, then leaves Altura just above the first row. Column x values are a running posX
        /// plus a per-column offset. Conteudo follows the same scheme, e.g. DESCRIÇÃO at 345 - 26 =
        /// 319 in both methods.
        /// </summary>
        private static void Cabecalho()
        {
            PdfUtil.AddTitulo(_ct, _doc.PageSize, "RELATÓRIO DE " + _titulo);
            
            if (_numberPages >= 2)
                Altura = 530;
            else
                Altura = 500;

            //linha superior tabela
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, Altura + 3);
            _cb.LineTo(850, Altura + 3);
            _cb.LineTo(850, Altura - 7);
            _cb.LineTo(0, Altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);

            _ct.SetSimpleColumn(
                new Phrase(new Chunk("DETALHES", FontFactory.GetFont("Courier-Bold", 9, 0))), 0,
                Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();

            var posX = 45;
            Altura = 485;

            if (_numberPages >= 2)
                Altura = 515;
            else
                Altura = 485;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX - 37, Altura);
            _cb.ShowText("DATA MOVIMENTAÇÃO");
            _cb.EndText();

            posX += 100;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX - 40, Altura);
            _cb.ShowText("STATUS");
            _cb.EndText();

            posX += 100;
            // Exact, case-sensitive comparison: only the title "RECEITAS" gets 'RECEBER DE', and
            // every other title gets 'PAGAR À'.
            if (_titulo == "RECEITAS")
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX - 86, Altura);
                _cb.ShowText("RECEBER DE");
                _cb.EndText();
            }
            else
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(posX - 86, Altura);
                _cb.ShowText("PAGAR À");
                _cb.EndText();
            }

            posX += 100;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX - 26, Altura);
            _cb.ShowText("DESCRIÇÃO");
            _cb.EndText();

            posX += 200;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 43, Altura);
            _cb.ShowText("DATA VENCIMENTO");
            _cb.EndText();

            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 28, Altura);
            _cb.ShowText("DATA PAGAMENTO");
            _cb.EndText();

            posX += 100;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(posX + 20, Altura);
            _cb.ShowText("VALOR TOTAL");
            _cb.EndText();

            posX += 100;

            if (_numberPages >= 2)
                Altura = 505;
            else
                Altura = 450;
        }

        /// <summary>
        /// Draws one row per item in list order, 15 points apart. The decrement at the top can
        /// trigger a page break before any part of the row is drawn.
        /// </summary>
        private static void Conteudo(List<MovimentacaoFinanceira> movimentacaoFinanceira)
        {
            var i = 0;

            foreach (var item in movimentacaoFinanceira)
            {
                Altura -= 15;

                var posX = 45;
                i++;

                // i is incremented before the test, so the 2nd, 4th, ... rows get a light grey
                // band. It runs from 5 points below to 8 points above the baseline across the full
                // 850-point width.
                if (i % 2 == 0) //condição para mostrar linhas diferentes
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, Altura + 8);
                    _cb.LineTo(850, Altura + 8);
                    _cb.LineTo(850, Altura - 5);
                    _cb.LineTo(0, Altura - 5);
                    _cb.Fill();
                    _cb.SetRgbColorFill(0, 0, 0);
                }

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX - 24, Altura);
                _cb.ShowText(item.DataMovimentacao.ToString("dd/MM/yyyy"));
                _cb.EndText();

                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX - 40, Altura);
                _cb.ShowText(item.StatusMovimentacaoFinanceira.ToString().Truncate(20));
                _cb.EndText();

                posX += 100;

                // A null Pessoa leaves the cell empty; otherwise NomeFantasia goes through
                // Truncate(30).
                if (item.Pessoa == null)
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(posX - 86, Altura);
                    _cb.ShowText("");
                    _cb.EndText();
                }
                else
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(posX - 86, Altura);
                    _cb.ShowText(item.Pessoa.NomeFantasia.Truncate(30));
                    _cb.EndText();
                }

                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX - 26, Altura);
                _cb.ShowText(item.Descricao.Truncate(50));
                _cb.EndText();

                posX += 200;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 53, Altura);
                _cb.ShowText(item.DataVencimento.ToString("dd/MM/yyyy"));
                _cb.EndText();

                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 33, Altura);
                _cb.ShowText(item.DataPagamento?.ToString("dd/MM/yyyy") ?? string.Empty);
                _cb.EndText();

                // A missing payment date shows 'NÃO EFETUADO' at x 678, the spot the date would
                // use.
                if (item.DataPagamento == null)
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(posX + 33, Altura);
                    _cb.ShowText("NÃO EFETUADO");
                    _cb.EndText();
                }

                posX += 100;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(posX + 20, Altura);
                _cb.ShowText(item.ValorFinal.ToString("C"));
                _cb.EndText();

            }
        }
    }
}
