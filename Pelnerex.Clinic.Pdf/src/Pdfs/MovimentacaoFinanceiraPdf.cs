/*
 * Renders a list of financial movements into a landscape report and returns its bytes. GerarPdf
 * fills the thread-static fields, draws the first page's heading through Cabecalho and a summary
 * band with period, count and total, then hands the list to Conteudo, which writes one row per
 * movement. Vertical position lives in _altura and changes through the Altura property. Once the
 * position reaches the bottom, its setter starts a new page, counts it in _numberPages and calls
 * Cabecalho again. Cabecalho reads _numberPages to place its band higher on later pages, which
 * carry no summary. The bytes pass through NumerarPaginasLandscape before they are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Pdf.Util;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    /// <summary>
    /// Builds a landscape A4 payables or receivables report. It has a summary band, a repeated
    /// column header on every page, and alternately shaded rows. All state is thread-static, so
    /// each calling thread builds its own report.
    /// </summary>
    public class MovimentacaoFinanceiraPdf
    {
        [ThreadStatic] private static Document _doc;
        [ThreadStatic] private static MemoryStream _output;
        [ThreadStatic] private static PdfContentByte _cb;
        [ThreadStatic] private static ColumnText _ct;
        [ThreadStatic] private static string _titulo;
        [ThreadStatic] private static string _descricaoOrigem;
        /// <summary>
        /// Pages started so far. It is set to 1 after Open and raised by the Altura setter, and
        /// Cabecalho treats 2 or more as a continuation page.
        /// </summary>
        [ThreadStatic] private static int _numberPages;
        /// <summary>
        /// Sum of ValorFinal over every movement, shown in the summary band.
        /// </summary>
        [ThreadStatic] private static decimal soma;
        private const int AlturaMax = 580;
        [ThreadStatic] private static int _altura;

        /// <summary>
        /// Example: a row at 25 drops to 10, which is 15 or lower, so a new page starts, the value
        /// becomes 580 and Cabecalho leaves 505. The nesting ends because Cabecalho only assigns
        /// values of 450 and up.
        /// </summary>
        private static int Altura
        {
            get => _altura;
            set
            {
                _altura = value;
                if (_altura > 15)
                    return;

                _doc.NewPage();
                _numberPages++;
                Altura = AlturaMax;
                Cabecalho();
            }
        }
        
        public static byte[] GerarPdf(List<MovimentacaoFinanceira> movimentacaoFinanceira, DateTime inicioMovimentacao, DateTime fimMovimentacao, TipoMovimentacaoFinanceira tipoRelatorio)
        {
            try
            {
                // Any type other than Pagamento gets the receivables wording.
                _titulo = tipoRelatorio == TipoMovimentacaoFinanceira.Pagamento ? "CONTAS À PAGAR" : "CONTAS À RECEBER";
                _descricaoOrigem = tipoRelatorio == TipoMovimentacaoFinanceira.Pagamento ? "PAGAR À" : "RECEBER DE";
                // This runs before _doc exists, and it works only because 580 > 15 makes the
                // setter return before it touches _doc.
                Altura = AlturaMax;
                // Rotate gives a landscape page 842 wide, so the x range 0 to 850 used for bands
                // covers the full width.
                _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
                _output = new MemoryStream();
                var writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle($"RELATÓRIO DE {_titulo}");
    
                _doc.Open();
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);
                // Set before the first Cabecalho call, so that call uses the first-page layout.
                _numberPages = 1;
                
                Cabecalho();

                // Worked positions: PERÍODO at 293; QUANTIDADE label at 413 with the count at 430;
                // VALOR TOTAL at 493 with the sum at 494.
                var x = 43;

                // The summary baseline at 518 sits above the DETALHES band at 500 that Cabecalho
                // has already drawn.
                Altura = 518;
                // Grey band just above the summary labels, filled and outlined. The fill colour
                // returns to black afterwards, so later text is not grey.
                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 17);
                _cb.LineTo(850, Altura + 19);
                _cb.LineTo(850, Altura + 8);
                _cb.LineTo(0, Altura + 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);
                _ct.SetSimpleColumn(new Phrase(new Chunk("RESUMO " + _titulo, FontFactory.GetFont(FontFactory.COURIER_BOLD, 9, Font.NORMAL))), 0f, Altura + 25, 850, 15f, 15f, Element.ALIGN_CENTER);
                _ct.Go();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(x += 250, Altura);
                _cb.ShowText("PERÍODO");
                
                // The period dates use a fixed dd/MM/yyyy pattern whatever the current culture.
                var periodo = inicioMovimentacao.ToString("dd/MM/yyyy") + " á " + fimMovimentacao.ToString("dd/MM/yyyy");
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x, Altura - 10);
                _cb.ShowText(periodo);
                _cb.EndText();
                
                x += 100;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(x + 20, Altura);
                _cb.ShowText("QUANTIDADE");
                _cb.EndText();

                var quantidade = movimentacaoFinanceira.Count;
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x + 37, Altura - 10);
                _cb.ShowText(quantidade.ToString());
                _cb.EndText();
                
                x += 100;
                // An empty list gives a total of 0 and a count of 0.
                soma = movimentacaoFinanceira.Sum(a => a.ValorFinal);
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(x, Altura);
                _cb.ShowText("VALOR TOTAL");
                
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x + 1, Altura - 10);
                // "C" formats with the current culture's currency symbol and separators.
                _cb.ShowText(soma.ToString("C"));
                _cb.EndText();

                // The first row lands at 475, which is 10 below the column labels at 485.
                Altura = 490;
                Conteudo(movimentacaoFinanceira);
            
                _doc.Close();
                // Close must run before ToArray so the bytes hold a finished file.
                return _output.ToArray().NumerarPaginasLandscape().ToArray();
            }
            catch (Exception ex)
            {
                // Logged to the console and rethrown, so the caller gets no bytes.
                Console.WriteLine(ex);
                throw;
            }
        }
        
        /// <summary>
        /// On the first page the band is at 500, the labels at 485, and the position ends at 450.
        /// On later pages those are 530, 515 and 505. When the setter calls this after a page
        /// break, the next row is drawn straight at 505.
        /// </summary>
        private static void Cabecalho()
        {
            _ct.AddTitulo(_doc.PageSize, $"RELATÓRIO DE {_titulo}");
            
            Altura = _numberPages >= 2 ? 530 : 500;
            // Grey band from 7 below to 3 above the position, behind the DETALHES caption; fill
            // returns to black afterwards.
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, Altura + 3);
            _cb.LineTo(850, Altura + 3);
            _cb.LineTo(850, Altura - 7);
            _cb.LineTo(0, Altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);
            _ct.SetSimpleColumn(new Phrase(new Chunk("DETALHES", FontFactory.GetFont(FontFactory.COURIER_BOLD, 9, Font.NORMAL))), 0f, Altura + 10, 850, 15f, 15f, Element.ALIGN_CENTER);
            _ct.Go();
            
            Altura = 485;
            
            Altura = _numberPages >= 2 ? 515 : 485;
            // The column x positions 10, 90, 130, 343, 425, 635, 710 and 780 match those Conteudo
            // uses for each row's values.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(10, Altura);
            _cb.ShowText("DATA MOVIMENTAÇÃO");
            _cb.EndText();
            
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(90, Altura);
            _cb.ShowText("STATUS");
            _cb.EndText();
            
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(130, Altura);
            _cb.ShowText(_descricaoOrigem);
            _cb.EndText();
                        
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(343, Altura);
            _cb.ShowText("CPF/CNPJ");
            _cb.EndText();
                        
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(425, Altura);
            _cb.ShowText("DESCRIÇÃO");
            _cb.EndText();
                        
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(635, Altura);
            _cb.ShowText("DATA VENCIMENTO");
            _cb.EndText();
            
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(710, Altura);
            _cb.ShowText("DATA PAGAMENTO");
            _cb.EndText();
                        
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(780, Altura);
            _cb.ShowText("VALOR TOTAL");
            _cb.EndText();

            // Leaves the position where Conteudo's next subtraction of 15 lands the first row
            // under the labels.
            Altura = _numberPages >= 2 ? 505 : 450;
        }

        /// <summary>
        /// Each row steps 15 points down. A page break happens inside that subtraction, so the row
        /// is drawn under the new page's header.
        /// </summary>
        private static void Conteudo(List<MovimentacaoFinanceira> movimentacaoFinanceira)
        {
            var contador = 0;
            foreach (var mov in movimentacaoFinanceira)
            {
                Altura -= 15;

                contador++;
                
                // Every second row gets a light band from 5 below to 8 above its baseline. The
                // band is drawn before the text so the text stays on top, and the counter carries
                // across pages, so shading keeps alternating after a break.
                if (contador % 2 == 0)
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, Altura + 8);
                    _cb.LineTo(850, Altura + 8);
                    _cb.LineTo(850, Altura - 5);
                    _cb.LineTo(0, Altura - 5);
                    _cb.Fill();
                    // Black fill is restored so the row text that follows is not light grey.
                    _cb.SetRgbColorFill(0, 0, 0);
                }
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(10, Altura);
                // ToShortDateString follows the current culture's short date pattern.
                _cb.ShowText(mov.DataMovimentacao.ToShortDateString());
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(90, Altura);
                // The status enum name is cut to 20 characters to fit before the next column at
                // 130.
                _cb.ShowText(mov.StatusMovimentacaoFinanceira.ToString().Truncate(20));
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(130, Altura);
                // A null Responsavel leaves both the name and CPF/CNPJ cells empty; names are cut
                // to 48 characters.
                _cb.ShowText(mov.Responsavel != null ? mov.Responsavel.NomeFantasia.Truncate(48) : string.Empty);
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(343, Altura);
                _cb.ShowText(mov.Responsavel?.CpfCnpjWithMask ?? string.Empty);
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(425, Altura);
                // The description is cut to 48 characters so it ends before the due-date column at
                // 635.
                _cb.ShowText(mov.Descricao.Truncate(48));
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(635, Altura);
                _cb.ShowText(mov.DataVencimento.ToShortDateString());
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(710, Altura);
                // Unpaid movements show "NÃO EFETUADO" instead of a date.
                _cb.ShowText(mov.DataPagamento.HasValue ? mov.DataPagamento.Value.ToShortDateString() : "NÃO EFETUADO");
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(780, Altura);
                _cb.ShowText(mov.ValorFinal.ToString("C"));
                _cb.EndText();
            }
        }
    }
}
