/*
 * Builds and post-processes PDFs with iTextSharp: it renders an exception's message as a one-page
 * A4 PDF, writes a centered title into a ColumnText for portrait or landscape A4, and stamps page
 * numbers onto an existing PDF's bytes. The extension methods share no state, and GerarPaginacao
 * can take the bytes that GerarPdf returns.
 */
using System;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.Pdf.Dominio
{
    public static class PdfUtil
    {
        public static byte[] GerarPdf(this Exception ex)
        {
            Document documentApp = new Document(PageSize.A4, 30f, 30f, 50f, 30f);

            MemoryStream mstream = new MemoryStream();
            // The writer is bound to the document before Open, so everything drawn afterwards goes
            // into mstream.
            PdfWriter writerPdf = PdfWriter.GetInstance(documentApp, mstream);

            documentApp.AddTitle("Error");
            documentApp.AddAuthor("Pelnerex Tecnologia");

            documentApp.Open();

            PdfContentByte cb = writerPdf.DirectContent;
            cb.SetLineWidth(0.5f);
            
            var ct = new ColumnText(cb);
            cb.SetColorFill(BaseColor.Black);
            cb.SetLineWidth(0.5f);
            // The column spans x 20–570 and y 50–830 on the 595×842-point A4 page, with 15-point
            // leading, so long messages wrap centered from the top.
            ct.SetSimpleColumn(new Phrase(new Chunk(ex.Message, FontFactory.GetFont(
                "Helvetica", 12, Font.NORMAL))), 20f, 830f, 570f, 50f, 15f, Element.ALIGN_CENTER);
            ct.Go();
            

            // Close finalizes the PDF structure, so the bytes are complete only after this call.
            documentApp.Close();

            return mstream.ToArray();

        }

        public static void AddTitulo(this ColumnText ct, Rectangle pageSize, string titulo)
        {
            // Only portrait or landscape A4 is matched; any other page size writes no title.
            if(pageSize.Equals(PageSize.A4))
            {
                ct.SetSimpleColumn(new Phrase(new Chunk(titulo, FontFactory.GetFont(
                    "Helvetica-Bold", 15, Font.NORMAL))), 20f, 830f, 570f, 50f, 15f, Element.ALIGN_CENTER);
                ct.Go();
            }
            else if (pageSize.Equals(PageSize.A4.Rotate()))
            {
                // Landscape A4 is 842 points wide, so the column spans almost the full width.
                ct.SetSimpleColumn(new Phrase(new Chunk(titulo, FontFactory.GetFont(
                   "Helvetica-Bold", 12, Font.NORMAL))), 0f, 580f, 840f, 0f, 30f, Element.ALIGN_CENTER);
                ct.Go();

            }
        }


        public static byte[] GerarPaginacao(this byte[] pdf, bool rotate = false)
        {
            iTextSharp.text.pdf.PdfReader pdfTemplate = new iTextSharp.text.pdf.PdfReader(new MemoryStream(pdf.ToArray()), true);
            

            int N = pdfTemplate.NumberOfPages;
            MemoryStream msOutput = new MemoryStream();
            using (PdfStamper stamper = new PdfStamper(pdfTemplate, msOutput))
            {
                for (int i = 1; i <= N; i++)
                {
                    
                    PdfContentByte over = stamper.GetOverContent(i);
                    over.SetLineWidth(0.5f);
                    // This is the left x of the text, placed near the page middle; y 4 sits at the
                    // bottom edge.
                    int posicao = rotate? 410: 275;
                    over.BeginText();
                    over.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
                    
                    over.SetTextMatrix(posicao, 4);
                    // Page 2 of a 5-page file shows "2 de 5".
                    over.ShowText(i.ToString() + " de " + pdfTemplate.NumberOfPages.ToString());
                    over.EndText();

                }
            }
            return msOutput.ToArray();
        }

        
    }
}
