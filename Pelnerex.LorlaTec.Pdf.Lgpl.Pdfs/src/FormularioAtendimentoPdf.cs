/*
 * Renders an A4 PDF of blank attendance forms, one block per id in the list, each with a Code 128
 * barcode of the id, the id in bold and labelled underlines to fill in by hand. GerarPdf moves a
 * shared vertical cursor _posY down the page and draws on the shared canvas _cb.
 * GerarLinhaTrancejada reads both fields to draw a dashed separator, so it only works after
 * GerarPdf has set them. Any exception during rendering is turned into the bytes returned by
 * PdfUtil.GerarPdf for that exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    class FormularioAtendimentoPdf
    {
        /// <summary>
        /// Being thread-static, each thread keeps its own cursor and canvas, so calls on different
        /// threads do not share layout state.
        /// </summary>
        [ThreadStatic]
        private static int _posY;
        [ThreadStatic]
        private static PdfContentByte _cb;

        /// <summary>
        /// A null list makes the foreach throw inside the try, so the catch branch handles it.
        /// </summary>
        public static byte[] GerarPdf(List<long> ids)
        {
            try
            {
                // The margins are left, right, top and bottom in points, but every element here is
                // placed at absolute coordinates, so they do not steer this layout.
                var document = new Document(PageSize.A4, 30f, 30f, 50f, 30f);
                var stream = new MemoryStream();
                var writer = PdfWriter.GetInstance(document, stream);

                document.AddTitle("Formulário Atendimento");
                document.AddAuthor("Exemplo Sistemas");
                document.Open();

                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);

                // This ColumnText is created but not used by the drawing below.
                var columnText = new ColumnText(_cb);

                // Each form uses 170 points (80 + 30 + 30 + 30), so forms start at 880, 710, 540,
                // 370 and 200. The fifth ends at 30, and the next id then finds 30 < 200 and opens
                // a page: five forms per page.
                _posY = 880;

                foreach (var id in ids)
                {
                    if (_posY < 200)
                    {
                        document.NewPage();
                        _posY = 880;
                    }

                    // On a fresh page the cursor is exactly 880, so no separator is drawn above
                    // the first form.
                    if (_posY < 880 && _posY >= 200)
                    {
                        GerarLinhaTrancejada();
                    }

                    _posY -= 80;
                    var barcode = new Barcode128();
                    barcode.Code = id.ToString();
                    barcode.AltText = string.Empty;
                    var ImagemCodBarras = barcode.CreateImageWithBarcode(_cb, null, null);
                    // The barcode sits 10 points below the baseline of the text row it starts.
                    ImagemCodBarras.SetAbsolutePosition(20, _posY - 10);
                    document.Add(ImagemCodBarras);

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(100, _posY);
                    _cb.ShowText("Nº ATEND: ");
                    _cb.EndText();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(155, _posY);
                    _cb.ShowText(id.ToString());
                    _cb.EndText();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(190, _posY);
                    _cb.ShowText("DATA: ");
                    _cb.EndText();

                    // Each underline runs 2 points below the text baseline, starting just after
                    // its label's x position. ClosePathStroke on a two-point path strokes that
                    // single segment.
                    _cb.MoveTo(220, _posY - 2);
                    _cb.LineTo(270, _posY - 2);
                    _cb.ClosePathStroke();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(275, _posY);
                    _cb.ShowText("CONVÊNIO: ");
                    _cb.EndText();

                    _cb.MoveTo(330, _posY - 2);
                    _cb.LineTo(415, _posY - 2);
                    _cb.ClosePathStroke();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(420, _posY);
                    _cb.ShowText("MÉDICO: ");
                    _cb.EndText();

                    _cb.MoveTo(463, _posY - 2);
                    _cb.LineTo(580, _posY - 2);
                    _cb.ClosePathStroke();

                    // Rows are 30 points apart; the x positions of labels and lines are fixed for
                    // each row.
                    _posY -= 30;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(10, _posY);
                    _cb.ShowText("NOME: ");
                    _cb.EndText();

                    _cb.MoveTo(43, _posY - 2);
                    _cb.LineTo(465, _posY - 2);
                    _cb.ClosePathStroke();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(470, _posY);
                    _cb.ShowText("DN: ");
                    _cb.EndText();

                    _cb.MoveTo(487, _posY - 2);
                    _cb.LineTo(580, _posY - 2);
                    _cb.ClosePathStroke();

                    _posY -= 30;
                
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(10, _posY);
                    _cb.ShowText("NOME DA MÃE: ");
                    _cb.EndText();

                    _cb.MoveTo(84, _posY - 2);
                    _cb.LineTo(390, _posY - 2);
                    _cb.ClosePathStroke();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(395, _posY);
                    _cb.ShowText("INTERNADO/PS: ");
                    _cb.EndText();

                    _cb.MoveTo(472, _posY - 2);
                    _cb.LineTo(580, _posY - 2);
                    _cb.ClosePathStroke();

                    _posY -= 30;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(10, _posY);
                    _cb.ShowText("EXAMES: ");
                    _cb.EndText();

                    _cb.MoveTo(55, _posY - 2);
                    _cb.LineTo(390, _posY - 2);
                    _cb.ClosePathStroke();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                    _cb.SetTextMatrix(395, _posY);
                    _cb.ShowText("FUNCIONÁRIO: ");
                    _cb.EndText();

                    _cb.MoveTo(470, _posY - 2);
                    _cb.LineTo(580, _posY - 2);
                    _cb.ClosePathStroke();
                }

                // Close has to come before ToArray so the writer flushes every page into the
                // stream.
                document.Close();

                return stream.ToArray();
            }
            catch (Exception ex)
            {
                return PdfUtil.GerarPdf(ex);
            }
        }

        /// <summary>
        /// Draws the separator 30 points below the cursor, halfway into the 80-point drop before
        /// the next form's first row.
        /// </summary>
        private static void GerarLinhaTrancejada()
        {
            _cb.MoveTo(10, _posY - 30);

            // The header and the body each add 5, so i moves in steps of 10. Starting at 10:
            // LineTo(10) is empty, then MoveTo(15), LineTo(20) gives the dash 15–20, MoveTo(25),
            // LineTo(30). The result is 5-point dashes with 5-point gaps up to 575–580.
            for (int i = 10; i <= 580; i += 5)
            {
                _cb.LineTo(i, _posY - 30);
                i += 5;
                _cb.MoveTo(i, _posY - 30);
            }

            _cb.ClosePathStroke();
        }
    }
}
