/*
 * Renders a clinic appointment's labels onto Letter pages laid out as ten slots, in two columns of
 * five, and returns the PDF bytes. GerarPdf walks the labels from a 1-based starting slot and
 * starts a new page after slot 10. GerarNaPosicao draws each label at its slot. Any failure,
 * including an appointment with no labels, returns the PDF that PdfUtil.GerarPdf builds from the
 * exception instead of throwing.
 */
using Pelnerex.Pdf.Dominio;
using Fenbetec.Dominio.Extensoes;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    public class EtiquetaPdf
    {
        public static byte[] GerarPdf(Dominio.Entidades.AtendimentoClinica atendimento, int posicao)
        {
            try
            {
                var doc = new Document(PageSize.Letter);
                
                var output = new MemoryStream();
                var writer = PdfWriter.GetInstance(doc, output);

                doc.AddTitle("Etiqueta");
                doc.AddAuthor("Pelnerex Tecnologia");

                doc.Open();

                var cb = writer.DirectContent;

                // Decrementing lets the loop's pre-increment give the starting slot to the first
                // label. Starting at 9, the labels go to slots 9 and 10, then a new page starts
                // and the third goes to slot 1.
                posicao--;

                if (atendimento.Etiquetas.Count == 0)
                    throw new Exception("ATENDIMENTO NÃO POSSUI ETIQUETA");

                foreach (var etiqueta in atendimento.Etiquetas)
                {
                    if (posicao == 10)
                    {
                        doc.NewPage();

                        posicao = 0;
                    }

                    GerarNaPosicao(etiqueta, posicao += 1, cb);
                }


                doc.Close();

                return output.ToArray();

            }
            catch (Exception e)
            {
                return PdfUtil.GerarPdf(e);
            }
        }


        /// <summary>
        /// Odd slots use the left column at x 20 and even slots the right one at x 340. Slots 1 and
        /// 2 start at y 770, and the switch lowers later rows to 610, 460, 310 or 150. Each label
        /// stacks the name, the professional 15 points lower, the description 5 points lower in a
        /// column whose right edge is 297 or 595, and the id and date 45 points below that.
        /// </summary>
        private static void GerarNaPosicao(Dominio.Entidades.AtendimentoClinicaEtiqueta etiqueta, int posicao, PdfContentByte cb)
        {
            int posicaoX = posicao.IsImpar() ? 20 : 340;
            int posicaoY = 770;

            switch (posicao)
            {
                case 3:
                case 4:
                    posicaoY -= 160;
                    break;
                case 5:
                case 6:
                    posicaoY -= 310;
                    break;
                case 7:
                case 8:
                    posicaoY -= 460;
                    break;
                case 9:
                case 10:
                    posicaoY -= 620;
                    break;
            }

            cb.SetLineWidth(.5f);
            cb.BeginText();

            cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            cb.SetTextMatrix(posicaoX, posicaoY);
            cb.ShowText(etiqueta.AtendimentoClinica.Beneficiario.Nome);

            cb.EndText();
            posicaoY -= 15;

            cb.BeginText();
            cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            cb.SetTextMatrix(posicaoX, posicaoY);
            cb.ShowText(etiqueta.AtendimentoClinica.ProfissionalSolicitante?.Nome ?? string.Empty);

            cb.EndText();
            posicaoY -= 5;

            var columnText = new ColumnText(cb);
            Phrase myText = new Phrase(new Chunk(etiqueta.Descricao.Truncate(150), FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10, Font.BOLD)));
            int width = posicao.IsImpar() ? 297 : 595;
            columnText.SetSimpleColumn(myText, posicaoX, posicaoY, width, 40, 10, Element.ALIGN_LEFT);
            columnText.Go();

            posicaoY -= 45;
            cb.BeginText();

            cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            cb.SetTextMatrix(posicaoX, posicaoY);
            cb.ShowText("Atendimento: " + etiqueta.AtendimentoClinica.Id.ToString() + "     Data: " + etiqueta.AtendimentoClinica.DataAtendimento.ToString("dd/MM/yyyy"));

            cb.EndText();

        }
    }
}
