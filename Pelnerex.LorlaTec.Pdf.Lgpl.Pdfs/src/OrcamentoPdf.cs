/*
 * Draws a quote-request PDF for an Orcamento with iTextSharp and returns it as a byte array.
 * GerarPdf picks an image-name suffix from the deploy id and opens an A4 Document over a
 * MemoryStream. It then calls Cabecalho, Conteudo and Rodape in that order before closing the
 * document. All three helpers draw at absolute coordinates on the writer's direct content through
 * the thread-static fields, so they only work after GerarPdf has set those fields and opened the
 * document. Conteudo lays out its rows from the y coordinate where Cabecalho draws the table's
 * column headings, so the two must be changed together.
 */
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// The class has no access modifier, so it is internal and only code in this assembly can call
    /// GerarPdf.
    /// </summary>
    class OrcamentoPdf
    {
        /// <summary>
        /// These static fields hold the state of one document per thread. GerarPdf reassigns all of them
        /// before drawing, and the helper methods read them instead of taking parameters.
        /// </summary>
        [System.ThreadStatic] static Document _doc;
        [System.ThreadStatic] static MemoryStream _output;
        [System.ThreadStatic] static PdfContentByte _cb;
        [System.ThreadStatic] static string _nomeApp;

        /// <summary>
        /// Every call overwrites the calling thread's static fields, so calls on the same thread
        /// must not nest.
        /// </summary>
        public static byte[] GerarPdf(Orcamento orcamento, long appDeployId)
        {
            // appDeployId only picks the suffix used in the header and footer image file names.
            // For example, 20 gives "cabecalhoSyvavia.png" and "rodapeSyvavia.png". Any id not
            // listed falls back to "Pelnerex".
            switch (appDeployId)
            {
                case 19:
                    _nomeApp = "UnidadeRadiologica";
                    break;
                case 20:
                    _nomeApp = "Syvavia";
                    break;
                case 23:
                    _nomeApp = "Welnolin";
                    break;
                case 26:
                    _nomeApp = "Ralvinix";
                    break;
                case 27:
                    _nomeApp = "Elos";
                    break;
                default:
                    _nomeApp = "Pelnerex";
                    break;
            }

            try
            {
                // A4 with left and right margins of 30 points, top 50 and bottom 30; the helpers
                // place their content at absolute coordinates on the direct content, so the
                // margins do not position it.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                // The writer has to be bound to the document and the stream before Open, because
                // Open starts writing the PDF into _output.
                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("Orçamento de - " + orcamento.Beneficiario.Nome.ToUpper());
                _doc.AddAuthor("Dratarel Tecnologia");
                _doc.Open();


                // DirectContent is read after Open; its origin is the page's bottom-left corner,
                // so larger y values sit higher on the 842-point-tall A4 page.
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                Cabecalho(orcamento);
                Conteudo(orcamento);
                Rodape(orcamento);
                // Close completes the PDF in _output, and MemoryStream.ToArray still returns the
                // bytes even if the writer has closed the stream.
                _doc.Close();
                return _output.ToArray();
            }
            catch (System.Exception e)
            {
                // Writes the exception to the console, then rethrows it with its original stack
                // trace.
                System.Console.WriteLine(e);
                throw;
            }
        }

        private static void Cabecalho(Orcamento orcamento)
        {
            // Images are looked up in the folder named by the ApiMapPath parameter; if the file
            // for the current suffix is missing, the header text is still drawn without an image.
            string pathApi = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (File.Exists(pathApi + "/cabecalho" + _nomeApp + ".png"))
            {
                var imageCabecalho = Image.GetInstance(pathApi + "/cabecalho" + _nomeApp + ".png");
                imageCabecalho.ScalePercent(22f);
                // The image is shrunk to 22% of its size, with its bottom-left corner at (15,
                // 780), near the top of the page.
                imageCabecalho.SetAbsolutePosition(15, 780);
                _doc.Add(imageCabecalho);
            }
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 16);
            _cb.SetTextMatrix(170, 754);
            _cb.ShowText("SOLICITAÇÃO DE ORÇAMENTO");
            _cb.EndText();

            // Each gray band is a filled rectangle from x 0 to 850, wider than the 595-point page,
            // so it covers the full width; the fill is reset to black afterwards because text is
            // painted with the fill color.
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, 709);
            _cb.LineTo(850, 709);
            _cb.LineTo(850, 690);
            _cb.LineTo(0, 690);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            // Second line of the title, 20 points below the first at 754.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 16);
            _cb.SetTextMatrix(194, 734);
            _cb.ShowText(" DE SERVIÇOS MÉDICOS");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 14);
            // y 695 places the heading inside the gray band that spans 690 to 709.
            _cb.SetTextMatrix(20, 695);
            _cb.ShowText("DADOS DO PACIENTE");
            _cb.EndText();

            string telefone;
            var celular = orcamento.Beneficiario.CelularNumero.RemoveMascara();
            if (!string.IsNullOrEmpty(celular))
            {
                // Numbers of 9 or more digits get a five-digit block after the area code, shorter
                // ones a four-digit block. For example, "11987654321" becomes "(11) 98765-4321".
                // Non-digit characters are removed first, and a number with no digits prints as
                // empty.
                if (celular.Length >= 9)
                    telefone = string.Format("{0:(##) #####-####}", System.Convert.ToInt64(celular));
                else
                    telefone = string.Format("{0:(##) ####-####}", System.Convert.ToInt64(celular));
            }
            else
            {
                telefone = "";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, 674);
            _cb.ShowText("Nome: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(60, 674);
            _cb.ShowText(orcamento.Beneficiario.Nome.Truncate(45));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(350, 674);
            _cb.ShowText("Convênio: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(407, 674);
            _cb.ShowText(orcamento.Convenio.Nome);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, 659);
            _cb.ShowText("Data Nascimento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(110, 659);
            // Prints the birth date as day/month/year, e.g. 7 March 1980 becomes 07/03/1980.
            _cb.ShowText(string.Format("{0:dd/MM/yyyy}", orcamento.Beneficiario.DataNascimento));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(350, 659);
            _cb.ShowText("Telefone: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(400, 659);
            _cb.ShowText(telefone);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, 644);
            _cb.ShowText("E-mail: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(60, 644);
            // Uses the last contact whose type is Email; prints an empty string when there is no
            // such contact or its Descricao is null.
            _cb.ShowText(orcamento.Beneficiario.Contatos.LastOrDefault(x => x.TipoContato == TipoContato.Email)?.Descricao ?? string.Empty);
            _cb.EndText();

            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, 620);
            _cb.LineTo(850, 620);
            _cb.LineTo(850, 600);
            _cb.LineTo(0, 600);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 14);
            _cb.SetTextMatrix(20, 604);
            _cb.ShowText("DADOS PAGAMENTO");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, 585);
            _cb.ShowText("Forma Pagamento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(113, 585);
            _cb.ShowText(orcamento.FormaPagamento.ToString());
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(350, 585);
            _cb.ShowText("Nro Parcelamento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(439, 585);
            _cb.ShowText(orcamento.NumeroParcela.ToString());
            _cb.EndText();

            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, 566);
            _cb.LineTo(850, 566);
            _cb.LineTo(850, 546);
            _cb.LineTo(0, 546);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 14);
            _cb.SetTextMatrix(20, 550);
            _cb.ShowText("PROCEDIMENTOS");
            _cb.EndText();


            // Column headings at y 531; Conteudo starts its rows from this y and prints values at
            // x 20, 338, 375 and 460, under Exame, Quant. at 320, Valor Unitário and Valor Total.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(20, 531);
            _cb.ShowText("Exame");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(320, 531);
            _cb.ShowText("Quant.");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(375, 531);
            _cb.ShowText("Valor Unitário");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 9);
            _cb.SetTextMatrix(460, 531);
            _cb.ShowText("Valor Total");
            _cb.EndText();
        }

        private static void Conteudo(Orcamento orcamento)
        {
            // linha starts at the headings' y and drops 22 points before each row is drawn, so
            // rows land at 509, 487, 465 and so on; linhapar counts rows from 1 so even rows can
            // be told apart.
            int linha = 531;
            var linhapar = 0;

            foreach (OrcamentoExame exame in orcamento.Exames)
            {
                linhapar = linhapar + 1;
                linha = linha - 22;

                if (linhapar % 2 == 0)
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, linha + 12);

                    _cb.SetRgbColorFill(0, 0, 0);
                }

                _cb.SetColorStroke(BaseColor.Black);
                // A single text block holds the four cells of a row, and each SetTextMatrix moves
                // to that cell's x at the row's y.
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(20, linha);
                _cb.ShowText(exame.Exame.Codigo + "   " + exame.Exame.Descricao.Truncate(45));

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(338, linha);
                // Quantity is padded to at least two digits, so 5 prints as 05 and 12 as 12.
                _cb.ShowText(exame.Quantidade.ToString("00"));

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(375, linha);
                // The F format gives fixed-point text with the current culture's separator and
                // default decimal count, e.g. 150.5 prints as 150.50 where that count is two.
                _cb.ShowText(exame.ValorUnitario.ToString("F"));

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(460, linha);
                _cb.ShowText(exame.ValorTotal.ToString("F"));

                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.EndText();
            }

            // The total is placed 26 points below the last row: with three exams that is 465 - 26
            // = 439, and with none it is 531 - 26 = 505.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(20, linha - 26);
            _cb.ShowText("Total Orçamento:");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(460, linha - 26);
            // The C format uses the current thread culture, so the currency symbol and separators
            // follow the culture the code runs under.
            _cb.ShowText(orcamento.ValorTotal.ToString("C"));
            _cb.EndText();
        }

        private static void Rodape(Orcamento orcamento)
        {
            // The footer image uses the same folder and suffix as the header, scaled to 24% with
            // its bottom-left corner at (0, 10); if the file is missing, the image is left out.
            string pathApi = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (File.Exists(pathApi + "/rodape" + _nomeApp + ".png"))
            {
                var imageRodape = Image.GetInstance(pathApi + "/rodape" + _nomeApp + ".png");
                imageRodape.ScalePercent(24f);
                imageRodape.SetAbsolutePosition(0, 10);
                _doc.Add(imageRodape);
            }

            _cb.SetColorStroke(BaseColor.Black);
            // Strokes a black horizontal line at y 100 between x 180 and 420, with the
            // Contratado's name printed 15 points below it, starting at x 240.
            _cb.MoveTo(420, 100);
            _cb.LineTo(180, 100);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(240, 85);
            _cb.ShowText(orcamento.Contratado.Nome);
            _cb.EndText();
        }
    }
}
