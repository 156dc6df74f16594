/*
 * Helpers shared by the PDF generators. They turn an exception into a one-page error PDF showing
 * its message, write a centered title whose size depends on the page format, and stamp a "Página i
 * de N" footer onto an existing PDF.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;

namespace Pelnerex.Clinic.Pdf.Util
{
    public static class PdfUtil
    {
        /// <summary>
        /// Only ex.Message is written, centered in a column from x 20 to 570 starting near the top
        /// of an A4 page. Exceptions thrown while building this PDF are not caught and reach the
        /// caller.
        /// </summary>
        public static byte[] GerarPdf(this Exception ex)
        {
            var _document = new Document(PageSize.A4, 30, 30, 50, 30);
            var _output = new MemoryStream();
            PdfWriter writer = PdfWriter.GetInstance(_document, _output);

            _document.AddTitle("Error");
            _document.AddAuthor("Pelnerex Tecnologia");
            _document.Open();

            var cb = writer.DirectContent;
            cb.SetLineWidth(0.5f);
            var ct = new ColumnText(cb);

            cb.SetColorFill(iTextSharp.text.BaseColor.Black);
            cb.SetLineWidth(0.5f);
            ct.SetSimpleColumn(new Phrase(new Chunk(ex.Message, FontFactory.GetFont("Helvetica", 12f, Font.NORMAL))), 20f, 830f, 570f, 50f, 15f, Element.ALIGN_CENTER);
            ct.Go();

            _document.Close();
            return _output.ToArray();
        }

        /// <summary>
        /// Portrait A4 gets a 15 pt title; landscape A4 gets a 12 pt title across the full 0 to 840
        /// width. Any other page size writes nothing.
        /// </summary>
        public static void AddTitulo(this ColumnText ct, Rectangle pageSize, string titulo)
        {
            // Sizes are compared by width, height and rotation (the LGPL port's Rectangle has no
            // value Equals), so a page of the same dimensions but another rotation does not match.
            if (MesmoTamanho(pageSize, PageSize.A4))
            {
                ct.SetSimpleColumn(new Phrase(new Chunk(titulo, FontFactory.GetFont("Helvetica-Bold", 15, Font.NORMAL))), 20f, 830f, 570f, 50f, 15f, Element.ALIGN_CENTER);
                ct.Go();
            }
            else if (MesmoTamanho(pageSize, PageSize.A4.Rotate()))
            {
                ct.SetSimpleColumn(new Phrase(new Chunk(titulo, FontFactory.GetFont("Helvetica-Bold", 12, Font.NORMAL))), 0f, 580f, 840f, 0f, 30f, Element.ALIGN_CENTER);
                ct.Go();
            }
        }

        /// <summary>
        /// Floats are compared exactly, so a size that is close but not identical does not match.
        /// </summary>
        private static bool MesmoTamanho(Rectangle a, Rectangle b) =>
            a.Width == b.Width && a.Height == b.Height && a.Rotation == b.Rotation;

        /// <summary>
        /// Writes a 7 pt left-aligned "Página i de N" at x 400, y 7 on every page. The count is
        /// taken once, so a 2-page file reads "Página 1 de 2" and "Página 2 de 2".
        /// </summary>
        public static byte[] NumerarPaginasLandscape(this byte[] bytes)
        {
            PdfReader reader = new PdfReader(new MemoryStream(bytes));
            MemoryStream output = new MemoryStream();

            using (var stamper = new PdfStamper(reader, output))
            {
                var qtdePaginas = reader.NumberOfPages;
                for (int i = 1; i <= qtdePaginas; i++)
                {
                    var fonte = iTextSharp.text.FontFactory.GetFont("Helvetica");
                    fonte.Size = 7;
                    ColumnText.ShowTextAligned(stamper.GetOverContent(i), Element.ALIGN_LEFT, new Phrase($"Página {i} de {qtdePaginas}", fonte), 400, 7, 0);
                }
            }
            // Read after the stamper has been disposed, so the footer text is included in the
            // bytes.
            return output.ToArray();
        }
    }
}
