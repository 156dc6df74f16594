/*
 * Turns one clinic visit into A4 PDF bytes. GerarPdf opens an iText document over a memory stream.
 * It paints a title, a barcode of the visit Id, and the patient and visit boxes at fixed
 * coordinates. It then adds one boxed row for each non-cancelled exam, followed by one for each
 * non-cancelled expense. A single running vertical position, yPos, carries the layout from the
 * exam list into the expense list. A visit with neither active exams nor active expenses raises an
 * exception, so the caller gets the error PDF instead of the sheet.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using System;
using System.IO;
using System.Linq;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Builds the visit intake sheet, drawn mostly with absolute coordinates on the direct content
    /// layer, starting a new page when item rows reach the bottom margin.
    /// </summary>
    public class FichaAtendimentoPdf
    {
        /// <summary>
        /// Works in PDF points, with the origin at the bottom-left of the page, so larger y values
        /// sit higher on the page. The whole document lives in memory and comes back as the
        /// finished byte array.
        /// </summary>
        public static byte[] GerarPdf(AtendimentoClinica atendimento)
        {
            try
            {
                // On A4 (595 by 842 points), margins of 30 on the left, right and bottom and 50 on
                // the top give doc.Top = 792 and doc.Bottom = 30. The row loops use only these two
                // values when deciding where to break a page.
                Document doc = new Document(PageSize.A4, 30, 30, 50, 30);
                MemoryStream memoryStream = new MemoryStream();
                // The writer must be bound to the document and stream before Open, so that
                // everything drawn afterwards is written into memoryStream.
                PdfWriter writer = PdfWriter.GetInstance(doc, memoryStream);

                // Title and author metadata are set before the document is opened.
                doc.AddTitle($"Atendimento {atendimento.Id}");
                doc.AddAuthor("Exemplo Sistemas");

                doc.Open();

                // Drawing on DirectContent bypasses the document's flow layout. The margins
                // therefore do not limit any of the absolute coordinates below, except where the
                // row loops compare yPos against them.
                PdfContentByte cb = writer.DirectContent;
                // This width applies to every box outline stroked later with ClosePathStroke.
                cb.SetLineWidth(0.5f);

                var texto = new ColumnText(cb);
                // The heading is laid out as a column across x 20 to 570 with a leading of 15 and
                // centred alignment. Go then writes it onto cb.
                texto.SetSimpleColumn(new Phrase(new Chunk("FICHA DE ATENDIMENTO", FontFactory.GetFont("Helvetica-Bold", 15, Font.NORMAL))), 20, 830, 570, 50, 15, Element.ALIGN_CENTER);
                texto.Go();

                // The check passes if either list has at least one non-cancelled entry. The throw
                // happens after the title is drawn, but the catch discards that partial document.
                if (atendimento.Exames.Count(x => x.Cancelado == false) == 0)
                {
                    if (atendimento.Despesas.Count(x => x.Cancelado == false) == 0)
                    {
                        throw new Exception("ATENDIMENTO NÃO POSSUI NENHUM EXAME OU DESPESA");
                    }
                }

                var code128 = new Barcode128 { Code = atendimento.Id.ToString(), AltText = string.Empty };
                // The barcode image is built from cb and then placed through doc.Add at an
                // absolute position, rather than being drawn into cb by hand.
                Image img128 = code128.CreateImageWithBarcode(cb, null, null);
                img128.SetAbsolutePosition(40, 790);
                doc.Add(img128);

                // Each label uses its own BeginText/EndText block. SetTextMatrix places the text
                // baseline at the given x, y point.
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(420, 810);
                cb.ShowText("Nº Atendimento");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 14);
                cb.SetTextMatrix(515, 807);
                cb.ShowText($"{atendimento.Id}");
                cb.EndText();

                cb.SetColorFill(BaseColor.LightGray);
                cb.MoveTo(35, 775);
                cb.LineTo(560, 775);
                cb.LineTo(560, 785);
                cb.LineTo(35, 785);
                cb.Fill();

                cb.SetColorFill(BaseColor.Black);
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(40, 777);
                cb.ShowText("Dados do Paciente");
                cb.EndText();

                // Each field follows the same pattern: a 15-point-high box, a 7-point bold caption
                // 3 points above the box's top edge, and a 9-point value 5 points in from the left
                // and 5 points up from the bottom. Here the box spans x 35 to 295 and y 745 to
                // 760.
                cb.MoveTo(35, 745);
                cb.LineTo(295, 745);
                cb.LineTo(295, 760);
                cb.LineTo(35, 760);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(35, 763);
                cb.ShowText("Paciente");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(40, 750);
                // The name goes through Truncate with a limit of 42 so it stays within the
                // 260-point-wide box.
                cb.ShowText(atendimento.Beneficiario.Nome.Truncate(42));
                cb.EndText();

                // This path is drawn from right to left. ClosePathStroke closes it back to the
                // start, so the direction still produces the same rectangle.
                cb.MoveTo(370, 745);
                cb.LineTo(300, 745);
                cb.LineTo(300, 760);
                cb.LineTo(370, 760);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(300, 763);
                cb.ShowText("Data de Nascimento");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(305, 750);
                // In a custom .NET date format, "/" is the current culture's date separator. The
                // printed separator therefore follows the culture the code runs under.
                cb.ShowText($"{atendimento.Beneficiario.DataNascimento.ToString("dd/MM/yyyy")}");
                cb.EndText();

                cb.MoveTo(425, 745);
                cb.LineTo(375, 745);
                cb.LineTo(375, 760);
                cb.LineTo(425, 760);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(375, 763);
                cb.ShowText("Idade");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(380, 750);
                // Idade is passed straight to ShowText, so it is expected to be a ready-made
                // string.
                cb.ShowText(atendimento.Beneficiario.Idade);
                cb.EndText();

                cb.MoveTo(430, 745);
                cb.LineTo(490, 745);
                cb.LineTo(490, 760);
                cb.LineTo(430, 760);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(430, 763);
                cb.ShowText("Peso");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(435, 750);
                cb.ShowText("");
                cb.EndText();

                cb.MoveTo(495, 745);
                cb.LineTo(560, 745);
                cb.LineTo(560, 760);
                cb.LineTo(495, 760);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(495, 763);
                cb.ShowText("Altura");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(500, 750);
                cb.ShowText("");
                cb.EndText();

                // The address box spans the full content width, from 35 to 560, which is why the
                // address allows a longer limit of 100 than the other fields.
                cb.MoveTo(35, 715);
                cb.LineTo(560, 715);
                cb.LineTo(560, 730);
                cb.LineTo(35, 730);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(35, 733);
                cb.ShowText("Endereço");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(40, 720);
                cb.ShowText(atendimento.Beneficiario.EnderecoCompleto.Truncate(100) ?? string.Empty);
                cb.EndText();

                cb.MoveTo(35, 685);
                cb.LineTo(370, 685);
                cb.LineTo(370, 700);
                cb.LineTo(35, 700);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(35, 703);
                cb.ShowText("E-mail");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(40, 690);
                // A null e-mail becomes an empty string, so the box is drawn with no value.
                cb.ShowText(atendimento.Beneficiario.Email ?? string.Empty);
                cb.EndText();

                cb.MoveTo(465, 685);
                cb.LineTo(375, 685);
                cb.LineTo(375, 700);
                cb.LineTo(465, 700);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(375, 703);
                cb.ShowText("Telefone Residencial");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(380, 690);
                // Non-digit characters are removed before parsing, and a value with no digits
                // prints as empty. Parsing also drops leading zeros. For
                // example, "1133334444" prints as " (11) 3333 - 4444", including the leading space
                // from the format string.
                cb.ShowText(!string.IsNullOrEmpty(atendimento.Beneficiario.TelefoneResidencial.RemoveMascara()) ? string.Format("{0: (##) #### - ####}", long.Parse(atendimento.Beneficiario.TelefoneResidencial.RemoveMascara())) : string.Empty);
                cb.EndText();

                cb.MoveTo(560, 685);
                cb.LineTo(470, 685);
                cb.LineTo(470, 700);
                cb.LineTo(560, 700);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(470, 703);
                cb.ShowText("Telefone Celular");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(475, 690);
                // The mobile pattern has eleven digit slots. "11987654321" prints as " (11) 98765
                // - 4321". With fewer digits, the slots fill from the right and the unused
                // leftmost ones print nothing, so "987654321" becomes " () 98765 - 4321". A digit
                // string too large for long makes long.Parse throw, which ends in the catch.
                cb.ShowText(!string.IsNullOrEmpty(atendimento.Beneficiario.TelefoneCelular.RemoveMascara()) ? string.Format("{0: (##) ##### - ####}", long.Parse(atendimento.Beneficiario.TelefoneCelular.RemoveMascara())) : string.Empty);
                cb.EndText();

                // This second grey band, from y 668 to 678, opens the visit section. The fill is
                // again reset to black before its caption.
                cb.SetColorFill(BaseColor.LightGray);
                cb.MoveTo(35, 668);
                cb.LineTo(560, 668);
                cb.LineTo(560, 678);
                cb.LineTo(35, 678);
                cb.Fill();

                cb.SetColorFill(BaseColor.Black);
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(40, 671);
                cb.ShowText("Dados do Atendimento");
                cb.EndText();

                cb.MoveTo(35, 640);
                cb.LineTo(295, 640);
                cb.LineTo(295, 655);
                cb.LineTo(35, 655);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(35, 658);
                cb.ShowText("Profissional / Prestador");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(40, 645);
                cb.ShowText($"{atendimento.ContratadoExecutante.Nome.Truncate(45)}");
                cb.EndText();

                cb.MoveTo(300, 640);
                cb.LineTo(375, 640);
                cb.LineTo(375, 655);
                cb.LineTo(300, 655);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(300, 658);
                cb.ShowText("Convênio");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(305, 645);
                // If Convenio is null, the null-conditional skips Nome and Truncate entirely and
                // the box shows an empty string.
                cb.ShowText(atendimento.Convenio?.Nome.Truncate(12) ?? string.Empty);
                cb.EndText();

                cb.MoveTo(380, 640);
                cb.LineTo(490, 640);
                cb.LineTo(490, 655);
                cb.LineTo(380, 655);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(380, 658);
                cb.ShowText("Número Cartão");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(385, 645);
                // A visit without a BeneficiarioConvenio prints an empty card number rather than
                // failing.
                cb.ShowText($"{atendimento.BeneficiarioConvenio?.NumeroCartao ?? string.Empty}");
                cb.EndText();

                cb.MoveTo(560, 640);
                cb.LineTo(495, 640);
                cb.LineTo(495, 655);
                cb.LineTo(560, 655);
                cb.ClosePathStroke();
                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                cb.SetTextMatrix(495, 658);
                cb.ShowText("Data Atendimento");
                cb.EndText();

                cb.BeginText();
                cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                cb.SetTextMatrix(500, 645);
                cb.ShowText($"{atendimento.DataAtendimento.ToString("dd/MM/yyyy")}");
                cb.EndText();

                // The value 650 is the top edge of the visit boxes, which run from 640 to 655.
                // Each list section starts its header band from this running position.
                int yPos = 650;
                if (atendimento.Exames.Any(x => x.Cancelado == false))
                {
                    cb.SetColorFill(BaseColor.LightGray);
                    cb.MoveTo(35, yPos - 25);
                    cb.LineTo(560, yPos - 25);
                    cb.LineTo(560, yPos - 15);
                    cb.LineTo(35, yPos - 15);
                    cb.Fill();

                    cb.SetColorFill(BaseColor.Black);
                    cb.BeginText();
                    cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                    // The caption baseline lands at 627, inside the band from 625 to 635. yPos
                    // keeps that value until the next step.
                    cb.SetTextMatrix(40, yPos -= 23);
                    cb.ShowText("Exames");
                    cb.EndText();

                    // Adding 13 puts yPos back at 640, the bottom of the visit boxes. The first
                    // row then lands at 615 after the loop subtracts 25.
                    yPos += 13;

                    // Rows are drawn at absolute coordinates from yPos, so every active item adds
                    // 25 points of downward travel, continuing on a new page below the bottom margin.
                    foreach (var exame in atendimento.Exames.Where(x => x.Cancelado == false))
                    {
                        yPos -= 25;
                        // With doc.Bottom = 30, the page breaks once yPos drops below 47. Starting
                        // at 615 and stepping by 25, rows print at 615 down to 65, which is 23
                        // rows. The next row would sit at 40, so it starts a new page at 792
                        // instead.
                        if (yPos - 17 < doc.Bottom)
                        {
                            // After NewPage, cb draws onto the new page. On that page the first
                            // row sits at doc.Top with no further 25-point step.
                            doc.NewPage();
                            yPos = (int)doc.Top;
                        }
                        // A row box reaches from 3 points below the caption baseline (yPos) down
                        // to yPos - 17. The value baseline sits at yPos - 13.
                        cb.MoveTo(35, yPos - 3);
                        cb.LineTo(490, yPos - 3);
                        cb.LineTo(490, yPos - 17);
                        cb.LineTo(35, yPos - 17);
                        cb.ClosePathStroke();
                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                        cb.SetTextMatrix(35, yPos);
                        cb.ShowText("Exame");
                        cb.EndText();

                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                        cb.SetTextMatrix(40, yPos - 13);
                        // The exam's Sinonimo is printed through Truncate with a limit of 92 to
                        // fit the 455-point-wide box.
                        cb.ShowText(exame.Exame.Sinonimo.Truncate(92));
                        cb.EndText();

                        cb.MoveTo(560, yPos - 3);
                        cb.LineTo(495, yPos - 3);
                        cb.LineTo(495, yPos - 17);
                        cb.LineTo(560, yPos - 17);
                        cb.ClosePathStroke();
                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                        cb.SetTextMatrix(495, yPos);
                        cb.ShowText("Quantidade Solic.");
                        cb.EndText();

                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                        cb.SetTextMatrix(500, yPos - 13);
                        // The "N0" format adds culture-specific thousands grouping and no
                        // decimals. For example, 1500 prints as "1,500" under en-US and "1.500"
                        // under pt-BR.
                        cb.ShowText(exame.QuantidadeSolicitada.ToString("N0"));
                        cb.EndText();
                    }
                    // This leaves a 10-point gap before the expense section. After a single exam
                    // row at 615, the expense band starts from 605, covering 580 to 590, and its
                    // first row lands at 570.
                    yPos -= 10;
                }

                // If there are no active exams, yPos is still 650 here. The expense section then
                // takes exactly the position the exam section would have used.
                if (atendimento.Despesas.Any(x => x.Cancelado == false))
                {
                    cb.SetColorFill(BaseColor.LightGray);
                    cb.MoveTo(35, yPos - 25);
                    cb.LineTo(560, yPos - 25);
                    cb.LineTo(560, yPos - 15);
                    cb.LineTo(35, yPos - 15);
                    cb.Fill();

                    cb.SetColorFill(BaseColor.Black);
                    cb.BeginText();
                    cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                    cb.SetTextMatrix(35, yPos -= 23);
                    cb.ShowText("Despesas");
                    cb.EndText();

                    yPos += 13;
                    foreach (var despesa in atendimento.Despesas.Where(x => x.Cancelado == false))
                    {
                        yPos -= 25;
                        // The same break rule as the exam loop applies here. yPos is the shared
                        // running position, so expenses continue on whatever page the exams ended
                        // on.
                        if (yPos - 17 < doc.Bottom)
                        {
                            doc.NewPage();
                            yPos = (int)doc.Top;
                        }
                        cb.MoveTo(35, yPos - 3);
                        cb.LineTo(490, yPos - 3);
                        cb.LineTo(490, yPos - 17);
                        cb.LineTo(35, yPos - 17);
                        cb.ClosePathStroke();
                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                        cb.SetTextMatrix(35, yPos);
                        cb.ShowText("Despesa");
                        cb.EndText();

                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                        cb.SetTextMatrix(40, yPos - 13);
                        cb.ShowText(despesa.Despesa.Sinonimo.Truncate(92));
                        cb.EndText();

                        cb.MoveTo(560, yPos - 3);
                        cb.LineTo(495, yPos - 3);
                        cb.LineTo(495, yPos - 17);
                        cb.LineTo(560, yPos - 17);
                        cb.ClosePathStroke();
                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
                        cb.SetTextMatrix(495, yPos);
                        cb.ShowText("Quantidade");
                        cb.EndText();

                        cb.BeginText();
                        cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                        cb.SetTextMatrix(500, yPos - 13);
                        // Unlike the exam quantity, this value uses the default ToString with no
                        // format, so it prints without thousands grouping.
                        cb.ShowText(despesa.Quantidade.ToString());
                        cb.EndText();
                    }
                }

                // Closing the document flushes the last page and the PDF trailer into
                // memoryStream. It has to happen before ToArray, otherwise the returned bytes
                // would not form a complete file.
                doc.Close();

                // MemoryStream.ToArray still returns the written bytes even after the writer has
                // closed the stream.
                return memoryStream.ToArray();
            }
            catch (Exception ex)
            {
                // Any exception raised anywhere above lands here, including the empty-visit check
                // and a null patient or provider. The caller then gets a standalone error PDF from
                // PdfUtil, and the partly built sheet is discarded.
                return PdfUtil.GerarPdf(ex);
            }
        }
    }
}
