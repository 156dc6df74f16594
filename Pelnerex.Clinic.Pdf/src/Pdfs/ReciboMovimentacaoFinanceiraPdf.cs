/*
 * Builds a payment receipt as a PDF byte array, drawing every element at fixed coordinates on the
 * page's direct content. GerarPdf sets up the document, writer and memory stream, then chooses a
 * layout. With no atendimento it draws the plain header and footer; otherwise it draws the medical
 * header, one row per exam, and the two-signature footer. Either way it draws two copies. The
 * drawing methods share the thread-static content byte and the cursor _altura, and each lowers the
 * cursor as it draws. They must therefore run in the order header, content, footer, and each copy
 * starts from where the one before left the cursor.
 */
using System;
using System.IO;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    /// <summary>
    /// All members are static, and the drawing methods depend on GerarPdf having set the shared
    /// fields first; called alone they would draw on whatever content byte the current thread last
    /// held, or on null.
    /// </summary>
    internal class ReciboMovimentacaoFinanceiraPdf
    {
        /// <summary>
        /// These fields are static and per thread, so every call of GerarPdf resets them before
        /// drawing. They hold one document's state at a time on each thread.
        /// </summary>
        [ThreadStatic]
        private static Document _doc;
        [ThreadStatic]
        private static MemoryStream _output;
        /// <summary>
        /// _cb is the writer's direct content, so drawings on it use absolute page coordinates and
        /// the margins passed to the Document constructor do not shift anything drawn here.
        /// </summary>
        [ThreadStatic]
        private static PdfContentByte _cb;
        /// <summary>
        /// _altura is the vertical cursor in points from the bottom edge of the page, with larger
        /// values higher up. Methods often lower it inside a call argument: SetTextMatrix(20,
        /// _altura = _altura - 20) moves down 20 points and draws at the new value.
        /// </summary>
        [ThreadStatic]
        private static int _altura;

        /// <summary>
        /// This builds two identical copies of the receipt on A4 pages. A null atendimento
        /// gives the plain receipt; otherwise the medical-services layout with exam rows is used.
        /// </summary>
        public static byte[] GerarPdf(UnidadeAtendimento unidadeAtendimento, Atendimento atendimento, MovimentacaoFinanceira movimentacaoFinanceira)
        {
            try
            {
                // An A4 page is 842 points tall, so a first baseline at 804 leaves 38 points above
                // the title.
                _altura = 804;

                _doc = new Document(PageSize.A4, 30, 30, 50, 30);

                _output = new MemoryStream();

                // GetInstance ties the writer to _doc and _output, so everything the document
                // emits after Open ends up in the memory stream.
                var writer = PdfWriter.GetInstance(_doc, _output);

                // Responsavel and NomeFantasia are first dereferenced here, so a null one fails
                // before any drawing; ToUpper uses the current culture.
                _doc.AddTitle("Recibo de Pagamento  - " + movimentacaoFinanceira.Responsavel.NomeFantasia.ToUpper() );

                _doc.AddAuthor("Exemplo Sistemas");
                _doc.Open();

                _cb = writer.DirectContent;

                // The 0.5-point width applies to every later stroke on _cb: the value boxes, the
                // signature lines and the dashed cut lines.
                _cb.SetLineWidth(.5f);

                // The plain header lowers the cursor by 82 points and the plain footer by 219, so
                // one copy spans 301. The first copy runs from 804 down to 503; the second starts
                // 40 lower at 463 and ends at 162. Both therefore fit on one page, and this branch
                // has no new-page check.
                if (atendimento == null)
                {
                    for (var i = 0; i < 2; i++)
                    {
                        if (i == 1)
                        {
                            // The 40-point gap separates the first copy's dashed cut line from the
                            // second copy's title.
                            _altura = _altura - 40;
                        }
                        Cabecalho(movimentacaoFinanceira);
                        Rodape(movimentacaoFinanceira);
                    }
                }
                else
                {
                    for (var i = 0; i < 2; i++)
                    {
                        if (i == 1)
                        {
                            // The second copy is as tall as the first. If it would run below the
                            // page (the final cut line aside), it starts on a new page.
                            if (_altura - 40 - (804 - _altura) + 15 < 0)
                            {
                                // NewPage ends the current page, and resetting the cursor to 804
                                // makes the second copy start at the same height the first did.
                                _doc.NewPage();
                                _altura = 804;
                            }
                            else
                            {
                                _altura =  _altura - 40;
                            }
                        }
                        Cabecalho(unidadeAtendimento, atendimento, movimentacaoFinanceira);
                        Conteudo(atendimento, movimentacaoFinanceira);
                        Rodape(atendimento, movimentacaoFinanceira);


                    }
                }
                // Close writes the end of the PDF into _output, so ToArray must come after it or
                // the bytes would not form a complete file. MemoryStream.ToArray still returns the
                // contents after the stream has been closed.
                _doc.Close();

                return _output.ToArray();
            }
            catch (Exception ex)
            {
                // The exception is written to the console and rethrown with throw;, which keeps
                // its original stack trace; the caller gets the failure instead of a partial byte
                // array.
                Console.WriteLine(ex);
                throw;
            }
        }

        private static void Rodape(MovimentacaoFinanceira movimentacaoFinanceira)
        {
            // The value box is 135 by 20 points, from x 450 to 585, with its lower edge 159 points
            // below the cursor. The label baseline then rises 6 points so the text sits inside the
            // box.
            _cb.Rectangle(450, _altura = _altura - 159, 135, 20);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(480, _altura = _altura + 6);
            _cb.ShowText("Valor: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(515, _altura);
            // "C" formats with the current thread culture's currency symbol and separators, so the
            // same value can print differently under another culture.
            _cb.ShowText(movimentacaoFinanceira.ValorFinal.ToString("C"));
            _cb.EndText();

            // A single signature line runs from x 10 to 345, 42 points below the value text, with
            // the responsible party's name printed 9 points under it.
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(10, _altura = _altura - 42);
            _cb.LineTo(345, _altura);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(10, _altura = _altura - 9);
            _cb.ShowText(movimentacaoFinanceira.Responsavel.NomeFantasia);
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            // The dash pattern of 3 points on and 3 off marks where the two copies are cut apart.
            // SetLineDash(0) restores a solid line so the next copy's strokes are not dashed; this
            // cut line is where the cursor stands when the next copy begins.
            _cb.SetLineDash(3, 3);
            _cb.MoveTo(0, _altura = _altura - 15);
            _cb.LineTo(600, _altura);
            _cb.Stroke();
            _cb.SetLineDash(0);
        }

        private static void Cabecalho(MovimentacaoFinanceira movimentacaoFinanceira)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 16);
            _cb.SetTextMatrix(280, _altura);
            _cb.ShowText("RECIBO");
            _cb.EndText();

            // The band's path runs to x 850, past the 595-point width of A4, so the gray fill
            // covers the whole page width. The band is 20 points high, with its top 8 points below
            // the title baseline.
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, _altura = _altura - 8);
            _cb.LineTo(850, _altura);
            _cb.LineTo(850, _altura = _altura - 20);
            _cb.LineTo(0, _altura);

            _cb.Fill();

            // Text is painted with the fill color, so it is reset to black here; otherwise the
            // labels that follow would come out in the band's gray.
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            // In this layout the section heading sits 20 points below the band, outside it, while
            // the medical header places its heading inside its band.
            _cb.SetTextMatrix(20, _altura = _altura - 20);
            _cb.ShowText("DADOS DO PAGAMENTO");
            _cb.EndText();
         
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _altura = _altura - 20);
            _cb.ShowText("Nome: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(60, _altura);
            _cb.ShowText(movimentacaoFinanceira.Responsavel.NomeFantasia.Truncate(45));
            _cb.EndText();

            var doc = string.Empty;


            // Convert.ToUInt64 throws FormatException on dots, dashes or slashes, so CpfCnpj must
            // hold digits only. Up to 11 characters is formatted as a CPF, longer as a CNPJ. The
            // zero placeholders restore leading zeros, so "1234567" prints as "000.012.345-67". A
            // null or empty value leaves doc empty, and only the label is printed.
            if (!string.IsNullOrEmpty(movimentacaoFinanceira.Responsavel.CpfCnpj))
            {
                if (movimentacaoFinanceira.Responsavel.CpfCnpj.Length <= 11)
                {
                    doc = Convert.ToUInt64(movimentacaoFinanceira.Responsavel.CpfCnpj)
                        .ToString(@"000\.000\.000\-00");
                }
                else
                {
                    doc = Convert.ToUInt64(movimentacaoFinanceira.Responsavel.CpfCnpj)
                        .ToString(@"00\.000\.000\/0000\-00");
                }
            }


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(350, _altura);
            _cb.ShowText("CPF/CNPJ: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(400, _altura);
            _cb.ShowText(doc);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(20, _altura = _altura - 14);
            _cb.ShowText("Forma de Pagamento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(130, _altura);
            _cb.ShowText(movimentacaoFinanceira.FormaPagamento.GetDescription());
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(350, _altura);
            _cb.ShowText("N°de Parcelas: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(430, _altura);
            _cb.ShowText(movimentacaoFinanceira.NumeroParcela.ToString());
            _cb.EndText();

        }

        private static void Cabecalho(UnidadeAtendimento unidadeAtendimento, Atendimento atendimento, MovimentacaoFinanceira movimentacaoFinanceira)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 16);
            // This title is longer than "RECIBO", so it starts at x 170 rather than the 280 used
            // by the plain header.
            _cb.SetTextMatrix(170, _altura);
            _cb.ShowText("RECIBO DE SERVÍÇOS MÉDICOS");
            _cb.EndText();

          

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _altura = _altura - 38);
            // The explicit cast throws InvalidCastException if ProfissionalExecutante is not a
            // UsuarioClinic; the medical footer repeats the same cast.
            _cb.ShowText(((UsuarioClinic)atendimento.ProfissionalExecutante).Nome);
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _altura = _altura - 14);
            _cb.ShowText("Telefone: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(75, _altura);
            _cb.ShowText(unidadeAtendimento.Telefone);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(200, _altura);
            _cb.ShowText("CPF/CNPJ: ");
            _cb.EndText();

            var doc = "";


            // The professional's document is reformatted only when it passes IsValidCpf or
            // IsValidCnpj, with RemoveMask applied before the numeric conversion. Any other
            // non-blank text is printed as stored, and null or whitespace prints nothing.
            if (!string.IsNullOrWhiteSpace(atendimento.ProfissionalExecutante.Cpf))
            {
                if (atendimento.ProfissionalExecutante.Cpf.IsValidCpf())
                {
                    doc = Convert.ToUInt64(atendimento.ProfissionalExecutante.Cpf.RemoveMask())
                        .ToString(@"000\.000\.000\-00");
                }
                else if (atendimento.ProfissionalExecutante.Cpf.IsValidCnpj())
                {
                    doc = Convert.ToUInt64(atendimento.ProfissionalExecutante.Cpf.RemoveMask())
                        .ToString(@"00\.000\.000\/0000\-00");
                }
                else
                {
                    doc = atendimento.ProfissionalExecutante.Cpf;
                }
            }

           


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(280, _altura);
            _cb.ShowText(doc);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _altura = _altura - 14);
            _cb.ShowText("Endereço: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(80, _altura);
            // With a null Endereco each ?. part yields null, which string concatenation treats as
            // empty. The line then prints only its separators instead of throwing.
            _cb.ShowText(unidadeAtendimento.Endereco?.Logradouro + ", " + unidadeAtendimento.Endereco?.Numero + " - " +
                            unidadeAtendimento.Endereco?.Bairro + " - " +
                            unidadeAtendimento.Endereco?.Municipio + "/" + unidadeAtendimento.Endereco?.Uf);
            _cb.EndText();

            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, _altura = _altura - 8);
            _cb.LineTo(850, _altura);
            _cb.LineTo(850, _altura = _altura - 20);
            _cb.LineTo(0, _altura);

            _cb.Fill();

            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            // Moving up 5 points from the band's lower edge puts this heading's baseline inside
            // the 20-point gray band.
            _cb.SetTextMatrix(20, _altura = _altura + 5);
            _cb.ShowText("DADOS DO PAGAMENTO");
            _cb.EndText();
            
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, _altura = _altura - 20);
            _cb.ShowText("Nome: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(60, _altura);
            _cb.ShowText(movimentacaoFinanceira.Responsavel.NomeFantasia.Truncate(45));
            _cb.EndText();

            var doc2 =  string.Empty;


            // The CPF/CNPJ formatting follows the same digits-only rule as the plain header, but
            // here whitespace-only values are skipped too.
            if (!string.IsNullOrWhiteSpace(movimentacaoFinanceira.Responsavel.CpfCnpj))
            {
                if (movimentacaoFinanceira.Responsavel.CpfCnpj.Length <= 11)
                {
                    doc2 = Convert.ToUInt64(movimentacaoFinanceira.Responsavel.CpfCnpj)
                        .ToString(@"000\.000\.000\-00");
                }
                else
                {
                    doc2 = Convert.ToUInt64(movimentacaoFinanceira.Responsavel.CpfCnpj)
                        .ToString(@"00\.000\.000\/0000\-00");
                }
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(350, _altura);
            _cb.ShowText("CPF/CNPJ: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(400, _altura);
            _cb.ShowText(doc2);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(20, _altura = _altura - 14);
            _cb.ShowText("Forma de Pagamento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(130, _altura);
            _cb.ShowText(movimentacaoFinanceira.FormaPagamento.GetDescription());
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(350, _altura);
            _cb.ShowText("N°de Parcelas: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(430, _altura);
            _cb.ShowText(movimentacaoFinanceira.NumeroParcela.ToString());
            _cb.EndText();


            // This 15-point band is the header row of the exam table. Its column headings at x 20,
            // 215, 405 and 490 match the positions Conteudo uses for each row.
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, _altura = _altura - 6);
            _cb.LineTo(850, _altura);
            _cb.LineTo(850, _altura = _altura - 15);
            _cb.LineTo(0, _altura);

            _cb.Fill();

            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            // Raising the cursor 2 points keeps the column headings inside the band. Conteudo
            // places its first row 22 points below this baseline.
            _cb.SetTextMatrix(20, _altura = _altura + 2);
            _cb.ShowText("Exames");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(215, _altura);
            _cb.ShowText("Paciente");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(405, _altura);
            _cb.ShowText("Quant.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(490, _altura);
            _cb.ShowText("Valor");
            _cb.EndText();
        }

        /// <summary>
        /// Draws one line per exam, 22 points apart. An empty Exames collection draws nothing and
        /// leaves the cursor unchanged, so the footer follows the table header directly.
        /// </summary>
        private static void Conteudo(Atendimento atendimento, MovimentacaoFinanceira movimentacaoFinanceira)
        {
            var cont = 0;
            foreach (AtendimentoExame exame in atendimento.Exames)
            {
                cont++;
                // Each exam takes 22 points, and the footer sits a fixed 159 points below the last
                // row. Each copy therefore grows by 22 points per exam; when both copies do not fit
                // on one page, GerarPdf starts the second on a new page.
                _altura = _altura - 22;
                if (cont%2 == 0)
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, _altura + 12);
                    _cb.SetRgbColorFill(0, 0, 0);
                }
                _cb.SetColorStroke(BaseColor.Black);

                // One text block holds all four columns. Each SetTextMatrix places its value
                // absolutely, so the column order inside the block has no effect on the layout.
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(20, _altura);
                _cb.ShowText(exame.Exame.Sinonimo.Truncate(30));
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(215, _altura);
                // The patient name is read through each exam's own Atendimento reference, not
                // through the atendimento parameter.
                _cb.ShowText(exame.Atendimento.Beneficiario.Nome.Truncate(29));
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(405, _altura);
                // Format "00" pads to at least two digits: 3 prints as 03, 12 as 12 and 123 as
                // 123.
                _cb.ShowText(exame.QuantidadeSolicitada.ToString("00"));
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(490, _altura);
                // Format "F2" gives two decimals with no symbol. Every row shows the movement's
                // total, not a per-exam value.
                _cb.ShowText(movimentacaoFinanceira.ValorFinal.ToString("F2") ?? 0.ToString("F2"));
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.EndText();
            }
        }


        /// <summary>
        /// This footer uses the same value box as the plain one but has two signature lines. Its
        /// names sit 10 points under the lines rather than 9, so it lowers the cursor by 220 points
        /// instead of 219.
        /// </summary>
        private static void Rodape(Atendimento atendimento, MovimentacaoFinanceira movimentacaoFinanceira)
        {
            _cb.Rectangle(450, _altura = _altura - 159, 135, 20);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(480, _altura = _altura + 6);
            _cb.ShowText("Valor: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(515, _altura);
            _cb.ShowText(movimentacaoFinanceira.ValorFinal.ToString("C"));
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            // The left line, x 10 to 245, carries the executing professional's name, and the right
            // line, x 340 to 585, the responsible party's. Both names share one baseline 10 points
            // below the lines.
            _cb.MoveTo(10, _altura = _altura - 42);
            _cb.LineTo(245, _altura);
            _cb.ClosePathStroke();

            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(340, _altura);
            _cb.LineTo(585, _altura);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(10, _altura = _altura - 10);
            _cb.ShowText(((UsuarioClinic)atendimento.ProfissionalExecutante).Nome);
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(340, _altura);
            _cb.ShowText(movimentacaoFinanceira.Responsavel.NomeFantasia);
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            _cb.SetLineDash(3, 3);
            // This cut line closes the copy. GerarPdf's page test and its 40-point gap are both
            // measured from the cursor left here.
            _cb.MoveTo(0, _altura = _altura - 15);
            _cb.LineTo(600, _altura);
            _cb.Stroke();
            _cb.SetLineDash(0);
        }
    }
}
