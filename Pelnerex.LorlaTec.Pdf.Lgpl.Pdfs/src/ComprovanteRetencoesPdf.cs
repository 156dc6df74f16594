/*
 * Builds a one-page A4 INSS withholding receipt from a Convenio and a holerite detail object,
 * returned as an array of PDF bytes. The constructor opens the document and drawing helpers.
 * GerarPdf draws everything at fixed coordinates and closes the document, so each instance
 * produces one PDF. When holerite.retencao is null, the page holds only the logos, the company
 * name and a no-retention notice. Otherwise it adds the CNPJ, a title, the payment date, a one-row
 * table with the contributor's name, CPF and INSS number, the base and withheld amounts, a
 * place-and-date line and a footnote.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    public class ComprovanteRetencoesPdf
    {
        private readonly Document _doc;
        private readonly MemoryStream _output;
        // ReSharper disable once InconsistentNaming
        private readonly PdfContentByte _cb;
        // ReSharper disable once InconsistentNaming
        private readonly ColumnText _ct;

        /// <summary>
        /// Collects error text from failed GerarPdf calls, so callers can read why false was
        /// returned.
        /// </summary>
        public List<string> Mensagens;

        public ComprovanteRetencoesPdf()
        {
            Mensagens = new List<string>();
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Comprovante de Retenções de INSS");
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();

            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);
            _ct = new ColumnText(_cb);
        }

        public bool GerarPdf(Convenio convenio, holeriteRetornoDetalheWS holerite, out byte[] pdfByteArray)
        {
            // Set first so the failure path hands back an empty array instead of partial bytes.
            pdfByteArray = new byte[0];
            try
            {
                var caminho = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
                if (!string.IsNullOrWhiteSpace(caminho))
                {

                    // Logos are added only when the ApiMapPath parameter is set. Each file name
                    // joins that path, a fixed prefix and the plan's NomeLogo.
                    var image = Image.GetInstance(caminho + "/daldaren" + convenio.NomeLogo + ".png");
                    image.ScalePercent(40f);
                    image.SetAbsolutePosition(15f, 785f);
                    _doc.Add(image);

                    var image2 = Image.GetInstance(caminho + "/ans" + convenio.NomeLogo + ".png");
                    image2.ScalePercent(50f);
                    image2.SetAbsolutePosition(493, 795);
                    _doc.Add(image2);
                }

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(20, 720);
                _cb.ShowText("EMPRESA: " + convenio.RazaoSocial);
                _cb.EndText();

                // With no retention data, the method prints the notice, closes the document and
                // returns true early, so none of the retention fields below are read.
                if (holerite.retencao == null)
                {
                    _ct.SetSimpleColumn(
                       new Phrase(new Chunk("NÃO HOUVE RETENÇÃO DE INSS NESSE PAGAMENTO.",
                           FontFactory.GetFont("Helvetica-Bold", 12, Font.NORMAL))), 20, 640, 570, 50, 15,
                       Element.ALIGN_CENTER);
                    _ct.Go();
                    _doc.Close();
                    pdfByteArray = _output.ToArray();
                    return true;
                }
               

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(20, 700);
                // The CNPJ is parsed as a number and printed through the mask, whose zero
                // placeholders restore leading zeros: 1234567000100 becomes 01.234.567/0001-00. A
                // value with non-digit characters makes the parse throw, and GerarPdf returns
                // false.
                _cb.ShowText("CNPJ: " + Convert.ToUInt64(convenio.Cnpj).ToString(@"00\.000\.000\/0000\-00"));
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
                _cb.SetTextMatrix(178, 640);
                _cb.ShowText("COMPROVANTE DE RETENÇÕES DE INSS");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 14);
                _cb.SetTextMatrix(195, 580);
                _cb.ShowText("Data de Pagamento: " + holerite.retencao.dadosRetencao.dataInforme);
                _cb.EndText();

                // The header bar is filled gray and outlined. The fill colour goes back to black
                // before the headings so they are not drawn in gray.
                _cb.SetColorFill(BaseColor.LightGray);
                _cb.Rectangle(20, 520, 555, 20);
                _cb.ClosePathFillStroke();


                _cb.SetColorFill(BaseColor.Black);
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(30, 527);
                _cb.ShowText("Nome do Contribuinte Individual");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(320, 527);
                _cb.ShowText("CPF");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(420, 527);
                _cb.ShowText("Número Inscrição INSS");
                _cb.EndText();


                // The data row sits 20 points below the bottom of the header bar, with a gray rule
                // 5 points under it.
                var y = 520;
                y = y - 20;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(30, y);
                _cb.ShowText(holerite.retencao.prestador.nomePrestador ?? string.Empty);
                _cb.SetTextMatrix(302, y);
                // The CPF uses the same technique with an 11-digit mask, so 1234567890 becomes
                // 012.345.678-90.
                _cb.ShowText(Convert.ToUInt64(holerite.retencao.prestador.cnpjCpf ?? string.Empty).ToString(@"000\.000\.000\-00"));
                _cb.SetTextMatrix(420, y);
                _cb.ShowText(holerite.retencao.prestador.inscricaoInss ?? string.Empty);
                _cb.EndText();

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, y - 5);
                _cb.LineTo(575, y - 5);
                _cb.ClosePathStroke();

                // Each amount line uses two columns on the same y. The label is left-aligned
                // starting at x 150, and the value is right-aligned in a column from 17 to 450, so
                // every value ends at x 450.
                y = y - 40;
                _ct.SetSimpleColumn(
                    new Phrase(new Chunk("Valor da Base de Cálculo:",
                        FontFactory.GetFont("Helvetica", 9, Font.NORMAL))), 150, y + 15, 450, 50, 15,
                    Element.ALIGN_LEFT);
                _ct.Go();
                // Dots are replaced by commas before Convert.ToDecimal parses with the current
                // culture, so the parse expects a comma as the decimal separator. Under such a
                // culture "1500.50" becomes 1500.50 and is printed in that culture's currency
                // format.
                _ct.SetSimpleColumn(
                    new Phrase(new Chunk(Convert.ToDecimal(holerite.retencao.dadosRetencao.valorRemuneracao.Replace(".", ",")).ToString("C", CultureInfo.CurrentCulture),
                        FontFactory.GetFont("Helvetica", 9, Font.NORMAL))), 17, y + 15, 450, 50, 15,
                    Element.ALIGN_RIGHT);
                _ct.Go();

                y = y - 20;
                _ct.SetSimpleColumn(
                    new Phrase(new Chunk("Valor do INSS, conforme artigo 20 da IN INSS 89/2003:",
                        FontFactory.GetFont("Helvetica", 9, Font.NORMAL))), 150, y + 15, 450, 50, 15,
                    Element.ALIGN_LEFT);
                _ct.Go();
                _ct.SetSimpleColumn(
                    new Phrase(new Chunk(Convert.ToDecimal(holerite.retencao.dadosRetencao.valorRetencao.Replace(".", ",")).ToString("C", CultureInfo.CurrentCulture),
                        FontFactory.GetFont("Helvetica", 9, Font.NORMAL))), 17, y + 15, 450, 50, 15,
                    Element.ALIGN_RIGHT);
                _ct.Go();

                y = y - 40;
                // The place line uses today's date and the current culture's full month name.
                var date = DateTime.Now;
                _ct.SetSimpleColumn(
                    new Phrase(new Chunk(convenio.Municipio + " - " + convenio.Uf + ", " + date.Day + " de " + date.ToString("MMMM") + " de " + date.ToString("yyyy"),
                        FontFactory.GetFont("Helvetica-Bold", 12, Font.NORMAL))), 17, y - 70, 570, 50, 15,
                    Element.ALIGN_CENTER);
                _ct.Go();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
                _cb.SetTextMatrix(100, 40);
                // The footnote is drawn at a fixed 40 points above the page bottom, under all the
                // other content.
                _cb.ShowText("Comprovante de Retenção de INSS, conforme estabelecido no artigo 23 da Instrução Normativa INSS 89/2003");
                _cb.EndText();

                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception e)
            {
                Mensagens.Add(e.Message + " - " + e.InnerException?.ToString());
                return false;
            }
        }
    }
}
