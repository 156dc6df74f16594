/*
 * Renders a landscape A4 billing statement PDF with iTextSharp and returns its bytes. GerarPdf
 * stores the billing data and agreement in thread-static fields, creates the document, writer and
 * content byte, then calls the header, invoices, totals and beneficiary-detail printers in that
 * order. Each printer draws at absolute coordinates on the shared content byte. All printers share
 * one vertical cursor, Altura, which they mostly move downward; its setter starts a new page and
 * redraws the header whenever the cursor drops to 20 or below. Any exception during generation is
 * handled by returning what PdfUtil.GerarPdf builds from that exception.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using iTextSharp.text.pdf.draw;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa;
using Pelnerex.Pdf.Dominio;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
       /// <summary>
       /// Has no instance state; every member is static and the working state is per thread.
       /// Concurrent calls on different threads therefore draw into separate documents, and the
       /// printers must run on the thread that called GerarPdf.
       /// </summary>
       public class DemonstrativoCobrancaPdf
        {
            /// <summary>
            /// Document, output buffer, direct content and column helper for the call in progress
            /// on this thread; they stay null until GerarPdf creates them, so the print methods can
            /// only run from inside it.
            /// </summary>
            [ThreadStatic] static Document _doc;
            [ThreadStatic] static MemoryStream _output;
            [ThreadStatic] static PdfContentByte _cb;
            [ThreadStatic] static ColumnText _ct;
             
            /// <summary>
            /// Starting y coordinate, in points from the bottom edge, for drawing on every page;
            /// the rotated A4 page is about 595 points tall.
            /// </summary>
            const int AlturaMax = 570;
            /// <summary>
            /// Backing value of Altura; the printers read and write it only through the property,
            /// so the page-break check runs on every change.
            /// </summary>
            [ThreadStatic] static int _altura;

            /// <summary>
            /// Vertical cursor shared by all printers. Assigning 20 or less ends the page: the
            /// setter calls NewPage, resets the cursor to 570 through itself and prints the header,
            /// which leaves the cursor at 502. The reset cannot recurse again because 570 is above
            /// 20. The header opens its own text block, so every change to the cursor is kept
            /// outside BeginText/EndText pairs.
            /// </summary>
            static int Altura
            {
                get
                {
                    return _altura;
                }
                set
                {

                    // The value is stored before the check, so on a break the caller's decrement
                    // is replaced. For example, at 25 a row's -= 8 gives 17, the page breaks, and
                    // the row is drawn at 502, just below the new header.
                    _altura = value;
                    if (_altura <= 20)
                    {
                        _doc.NewPage();
                        Altura = AlturaMax;
                        ImprimirCabecalho();
                    }
                }
            }

            /// <summary>
            /// Inputs of the current call, read by the header and section printers; GerarPdf sets
            /// them before anything is drawn.
            /// </summary>
            [ThreadStatic] static DadosCobranca _dadosCobranca;
            [ThreadStatic] static Convenio _convenio;
            
            public static byte[] GerarPdf(DadosCobranca dadosCobranca, Convenio convenio)
            {
                // Stored first because a page break inside any printer reprints the header, which
                // reads both.
                _dadosCobranca = dadosCobranca;
                _convenio = convenio;

                try
                {
                    // Set before _doc exists. This works only because 570 is above the break
                    // threshold, so the setter does not reach _doc.NewPage while _doc is still
                    // unset.
                    Altura = AlturaMax;

                    // Landscape A4 with left, right, top and bottom margins of 30, 30, 50 and 30;
                    // the absolute drawing below does not follow these margins.
                    _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
                    _output = new MemoryStream();

                    var writer = PdfWriter.GetInstance(_doc, _output);

                    _doc.AddTitle("DEMONSTRATIVO DE COBRANÇA");

                    // The document must be open before DirectContent is taken and anything is
                    // drawn.
                    _doc.Open();

                    _cb = writer.DirectContent;
                    _cb.SetLineWidth(0.5f);
                    // The column helper writes on the same direct content, so section titles and
                    // raw text share one layer and one coordinate system.
                    _ct = new ColumnText(_cb);

                    ImprimirCabecalho();
                    ImprimirFaturas();
                    ImprimirTotais();
                    ImprimirDetalhes();

                    // Closing flushes the writer into _output, and ToArray is read only after this
                    // so the bytes are complete.
                    _doc.Close();
                    return _output.ToArray();
                }
                catch (Exception ex)
                {
                    // Any failure ends here, including a missing logo file or a value that
                    // Convert.ToDecimal cannot parse. The caller then receives the bytes
                    // PdfUtil.GerarPdf produces from the exception instead of an exception.
                    return PdfUtil.GerarPdf(ex);
                }
                
            }

            /// <summary>
            /// Draws the optional logo, the page title, a boxed band and the contractor's name and
            /// CNPJ line. It runs with the cursor at 570, whether called from GerarPdf or from the
            /// page-break setter. The logo therefore lands at y 545 and the text line at 522,
            /// inside the rectangle spanning 515 to 535, and the cursor moves down 68 in total.
            /// </summary>
            static void ImprimirCabecalho()
            {
                // When the ApiMapPath parameter is blank no logo is drawn. Otherwise the file path
                // is built from it, a fixed prefix and the agreement's NomeLogo, and
                // Image.GetInstance throws if that file cannot be read.
                var apiMapPath = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");

                if (!String.IsNullOrWhiteSpace(apiMapPath))
                {
                    Image img = Image.GetInstance(apiMapPath + "/daldaren" + _convenio.NomeLogo + ".png");
                    img.ScalePercent(40f);
                    img.SetAbsolutePosition(15, Altura - 25);
                    _doc.Add(img);
                }

               
                PdfUtil.AddTitulo(_ct, _doc.PageSize, "DEMONSTRATIVO DE COBRANÇA");

                // Fixed position, not tied to Altura, because the header always starts at the top
                // of a page.
                _cb.Rectangle(-5, 515, 850, 20);
                _cb.Stroke();

                Altura -= 48;

                // Label and value x positions: Empresa at 205 with its value at 250, and CNPJ at
                // 525 with its value at 555.
                int pos_ = 205;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(pos_, Altura);
                _cb.ShowText("Empresa: ");
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(pos_ + 45, Altura);
                _cb.ShowText(_dadosCobranca.NomeContratante);

                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(pos_ + 320, Altura);
                _cb.ShowText("CNPJ: ");
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(pos_ + 350, Altura);
                _cb.ShowText(_dadosCobranca.CpfCnpj ?? string.Empty);
                _cb.EndText();
                Altura -= 20;
            }

            /// <summary>
            /// Prints a gray title band and a three-column table of invoices (number, due date,
            /// total) at x 205, 355 and 505, one row every 15 points.
            /// </summary>
            static void ImprimirFaturas()
            {
                // Title band: a gray rectangle from Altura - 7 to Altura + 3, filled and outlined.
                // The fill is then reset to black so later text is not gray.
                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 3);
                _cb.LineTo(850, Altura + 3);
                _cb.LineTo(850, Altura - 7);
                _cb.LineTo(0, Altura - 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);
                // With a leading of 15 and the column top at Altura + 10, the title's line falls
                // at about Altura - 5, inside the band.
                _ct.SetSimpleColumn(new Phrase(new Chunk("FATURAS", FontFactory.GetFont("Courier-Bold", 9, 0))), 0, Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
                _ct.Go();
                Altura -= 15;

                int pos = 205;

                //Cabeçalho Header
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(pos, Altura);
                _cb.ShowText("NÚMERO");
                _cb.EndText();
                pos += 150;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(pos, Altura);
                _cb.ShowText("DATA VENCIMENTO");
                _cb.EndText();
                pos += 150;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(pos, Altura);
                _cb.ShowText("VALOR TOTAL");
                _cb.EndText();
                Altura -= 10;

                // An empty list leaves only the header row; a null list throws, and the call falls
                // through to the PdfUtil fallback.
                foreach (var item in _dadosCobranca.Faturas)
                {
                    pos = 205;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos, Altura);
                    _cb.ShowText(item.Numero ?? string.Empty);
                    _cb.EndText();
                    pos += 150;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos, Altura);
                    _cb.ShowText(item.DataVencimento ?? string.Empty);
                    _cb.EndText();
                    pos += 150;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos, Altura);
                    _cb.ShowText(item.ValorTotal ?? string.Empty);
                    _cb.EndText();

                    Altura -= 15;
                }
            }

            /// <summary>
            /// Prints the contractor totals as a grid of up to five cells per row, each with the
            /// type in bold above its value, which sits 10 points lower.
            /// </summary>
            static void ImprimirTotais()
            {
                // Moves back up 5 points to tighten the gap left by the last invoice row's
                // 15-point step. The cursor was already above 20, so this cannot trigger a break.
                Altura += 5;

                //Quebra 
                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 3);
                _cb.LineTo(850, Altura + 3);
                _cb.LineTo(850, Altura - 7);
                _cb.LineTo(0, Altura - 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);
                _ct.SetSimpleColumn(new Phrase(new Chunk("TOTAIS DA FATURA", FontFactory.GetFont("Courier-Bold", 9, 0))), 0, Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
                _ct.Go();

                int init_pos = 55;
                int pos = 55;

                Altura -= 15;

                // Counts cells in the current row; on the fifth it resets and the next cell wraps
                // to a new row.
                int quebraPorLinha = 0;
                int init_loop_pos = pos;

                // Cells sit at x 55, 205, 355, 505 and 655. With seven totals, the first five fill
                // one row and the cursor drops 25; the sixth and seventh go at 55 and 205 on the
                // next row.
                foreach (var item in _dadosCobranca.TotaisContratante)
                {
                    quebraPorLinha++;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                    _cb.SetTextMatrix(init_pos, Altura);
                    _cb.ShowText(StringTools.Truncate(item.Tipo, 30) ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(init_pos, Altura - 10);
                    _cb.ShowText(item.Valor ?? string.Empty);
                    _cb.EndText();

                    if (quebraPorLinha == 5)
                    {
                        quebraPorLinha = 0;
                        Altura -= 25;
                        init_pos = init_loop_pos;
                    }
                    else
                    {
                        init_pos += 150;
                    }
                }

                // A partial last row was never advanced, so this 20 clears its value line. After a
                // full row the 25 step has already run, giving 45 in total.
                Altura -= 20;
            }

            /// <summary>
            /// Prints each beneficiary in turn: a summary line, then an optional income/expense
            /// table and an optional claims table. It closes with a dashed rule and a total that
            /// adds the net of the first table to the sum of the second.
            /// </summary>
            static void ImprimirDetalhes()
            {
                //Quebra 
                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 3);
                _cb.LineTo(850, Altura + 3);
                _cb.LineTo(850, Altura - 7);
                _cb.LineTo(0, Altura - 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);
                _ct.SetSimpleColumn(new Phrase(new Chunk("BENEFICIÁRIOS", FontFactory.GetFont("Courier-Bold", 9, 0))), 0, Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
                _ct.Go();
                Altura -= 10;


                foreach (var item in _dadosCobranca.Beneficiarios)
                {
                    // 8 points between beneficiaries, on top of the 5 left at the end of the
                    // previous one.
                    Altura -= 8;

                    // Summary fields are drawn at pos - 2, giving x 13, 323, 403, 498, 603 and
                    // 693.
                    int pos = 15;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos - 2, Altura);
                    _cb.ShowText(StringTools.Truncate("Beneficiário: " + item.NumeroCartao + " " + item.NomeBeneficiario, 70));

                    pos += 310;

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos - 2, Altura);
                    _cb.ShowText("Tipo: " + item.Tipo);

                    pos += 80;

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos - 2, Altura);
                    _cb.ShowText("Cadastro: " + item.DataCadastro);

                    pos += 95;

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos - 2, Altura);
                    _cb.ShowText("Nascimento: " + item.DataNascimento);

                    pos += 105;

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos - 2, Altura);
                    _cb.ShowText(StringTools.Truncate("Plano: " + item.NomePlano, 20));

                    pos += 90;

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos - 2, Altura);
                    _cb.ShowText(StringTools.Truncate("Acomodação: " + item.Acomodacao, 34));
                    _cb.EndText();



                    // Net of the ReceitasDespesas rows: DESPESA values add and RECEITA values
                    // subtract; a row of any other type is shown but not counted.
                    decimal totalDespesaOdonto = new decimal();

                    // Null-conditional length, so a null or empty array skips the whole table.
                    if (item.ReceitasDespesas?.Length > 0)
                    {
                        Altura -= 12;

                        pos = 15;

                        // Descrição header
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Tipo");

                        pos += 100;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Descrição");

                        // Columns at x 25, 125 and 745; the Valor column lines up with the TOTAL
                        // amount drawn below.
                        pos += 620;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Valor");
                        _cb.EndText();

                        foreach (var guia in item.ReceitasDespesas)
                        {
                            Altura -= 10;

                            pos = 15;

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(guia.Tipo ?? string.Empty);

                            pos += 100;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(StringTools.Truncate(guia.Descricao, 69) ?? string.Empty);

                            pos += 620;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(guia.Valor ?? string.Empty);
                            _cb.EndText();

                            // Parsed with the current culture after the row is drawn. A null value
                            // counts as zero, and unparseable text throws, sending the whole call
                            // to the PdfUtil fallback.
                            var odontoMes = Convert.ToDecimal(guia.Valor); ;
                            // Upper-casing lets 'despesa' or 'Receita' match; a null type matches
                            // neither case.
                            switch (guia.Tipo?.ToUpper())
                            {
                                case "DESPESA":
                                    totalDespesaOdonto += odontoMes;
                                    break;
                                case "RECEITA":
                                    totalDespesaOdonto -= odontoMes;
                                    break;
                            }
                        }
                    }


                    // Sum of every claim value, whatever its type.
                    decimal totalDespesaPlano = new decimal();

                    if (item.Guias?.Length > 0)
                    {
                        Altura -= 12;

                        pos = 15;

                        // Descrição header
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Nº Guia");

                        pos += 50;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Data do Evento");

                        pos += 70;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Código");

                        pos += 50;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Descrição");

                        // Claim columns sit at x 25, 75, 145, 195, 465, 545 and 745.
                        pos += 270;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Tipo");

                        pos += 80;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Prestador");

                        pos += 200;

                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(pos + 10, Altura);
                        _cb.ShowText("Valor");
                        _cb.EndText();

                        foreach (var guia in item.Guias)
                        {
                            Altura -= 10;

                            pos = 15;

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(guia.NumeroGuia ?? string.Empty);

                            pos += 50;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(guia.DataEvento ?? string.Empty);

                            pos += 70;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(guia.Codigo ?? string.Empty);

                            pos += 50;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(StringTools.Truncate(guia.Descricao, 60) ?? string.Empty);

                            pos += 270;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(StringTools.Truncate(guia.Tipo, 20) ?? string.Empty);

                            pos += 80;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(StringTools.Truncate(guia.Prestador, 40) ?? string.Empty);

                            pos += 200;

                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(pos + 10, Altura);
                            _cb.ShowText(guia.Valor ?? string.Empty);
                            _cb.EndText();

                            // Unlike the first table, every row adds here, with the same parsing
                            // rules.
                            totalDespesaPlano += Convert.ToDecimal(guia.Valor);
                        }
                    }

                    Altura -= 12;

                    // Dashed gray rule from x 0 to 710; the dash pattern and stroke color are not
                    // restored afterwards.
                    _cb.SetLineDash(3f, 3f);
                    _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
                    _cb.MoveTo(0, Altura + 2);
                    _cb.LineTo(710, Altura + 2);
                    _cb.Stroke();

                    //total despesa
                    pos = 705;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos + 10, Altura);
                    _cb.ShowText("TOTAL");

                    pos += 30;

                    // For example, a DESPESA of 100 and a RECEITA of 50 net 50. Claims of 30.50
                    // then bring the total to 80.50, printed with two decimals and the group
                    // separators of the current culture.
                    decimal totalDespesas = totalDespesaOdonto + totalDespesaPlano;

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(pos + 10, Altura);
                    _cb.ShowText(totalDespesas.ToString("n2"));
                    _cb.EndText();

                    // Small gap after the total before the next beneficiary starts.
                    Altura -= 5;
                }



            }
        }


}
