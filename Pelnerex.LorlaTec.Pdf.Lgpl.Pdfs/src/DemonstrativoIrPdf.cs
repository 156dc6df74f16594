/*
 * Builds an in-memory A4 PDF statement of health-service payments for a calendar year, drawn with
 * iTextSharp. The constructor opens a document whose writer targets a MemoryStream, and GerarPdf
 * runs Report, closes the document and hands back the stream's bytes. Report calls Cabecalho for
 * logos and the company name, then stops early with a single message (caller error, missing
 * response, returned Erro, zero total), or draws the contract data, a gray table header,
 * beneficiary or company rows, a total, a place-and-date line and a footer. Every method draws
 * through the shared _cb and _ct at absolute coordinates, with the origin at bottom-left and y
 * shrinking down the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Use one instance per PDF: the constructor opens the document and GerarPdf closes it.
    /// </summary>
    internal class DemonstrativoIrPdf
    {
        private Document _doc;
        /// <summary>
        /// Receives the PDF bytes written by the PdfWriter created in the constructor.
        /// </summary>
        private MemoryStream _output;
        /// <summary>
        /// Direct content layer used for all absolute-position text, lines and rectangles.
        /// </summary>
        private PdfContentByte _cb;
        /// <summary>
        /// Column over _cb used where text must wrap and be centered inside a box.
        /// </summary>
        private ColumnText _ct;
        /// <summary>
        /// Collects exception text when GerarPdf fails.
        /// </summary>
        private IList<string> _mensagens;

        public DemonstrativoIrPdf()
        {
            _mensagens = new List<string>();
            // Margins are left 30, right 30, top 50 and bottom 30 points; they affect flowing
            // elements, not the absolute drawing done through _cb.
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            // The writer is not kept in a field; only its DirectContent is kept, taken after Open.
            PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Demonstrativo IR");
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();
            _cb = writer.DirectContent;
            // The 0.5 pt width applies to the header rectangle and the row separator lines drawn
            // later.
            _cb.SetLineWidth(0.5F);
            _ct = new ColumnText(_cb);
        }

        /// <summary>
        /// Returns true with the complete PDF, or false with whatever bytes were in the stream when
        /// an exception occurred, since the document is not closed on that path. Only
        /// anoCalendario.Year is used. For example, a non-numeric CNPJ or CPF makes
        /// Convert.ToUInt64 throw, and the message lands in _mensagens.
        /// </summary>
        public bool GerarPdf(DateTime anoCalendario, Convenio convenio, UsuarioEmpresaContratante empresa, RespostaIR respostaIr, string erro, out byte[] pdfByteArray)
        {
            try
            {
                Report(anoCalendario, convenio, respostaIr, empresa, erro);
                // Close writes the rest of the PDF into _output, so it must run before ToArray;
                // MemoryStream.ToArray still works after the writer has closed the stream.
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception e)
            {
                pdfByteArray = _output.ToArray();
                // The inner exception is joined as text, so a null inner exception leaves just the
                // trailing separator.
                _mensagens.Add(e.Message + " - " + e.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Draws up to two logos read from the folder in the ApiMapPath parameter, then the company
        /// name at (20, 720), which is drawn even when the parameter is blank.
        /// </summary>
        private void Cabecalho(Convenio convenio)
        {
            var path = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!string.IsNullOrWhiteSpace(path))
            {
                Image img;
                try
                {
                    // Tries the statement-specific logo first at 40% of its natural size; any
                    // exception, such as a missing file, falls back to the generic logo placed 15
                    // points higher. An exception from the fallback reaches GerarPdf.
                    img = iTextSharp.text.Image.GetInstance(path + "/daldaren" + convenio.NomeLogo + "DemonstrativoIr.png");
                    img.ScalePercent(40);
                    img.SetAbsolutePosition(15, 770);
                    _doc.Add(img);
                }
                catch (Exception)
                {
                    img = iTextSharp.text.Image.GetInstance(path + "/daldaren" + convenio.NomeLogo + ".png");
                    img.ScalePercent(40);
                    img.SetAbsolutePosition(15, 785);
                    _doc.Add(img);
                }
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                // A missing second image is not caught here, so it fails the whole generation.
                Image imgL = iTextSharp.text.Image.GetInstance(path + "/ans" + convenio.NomeLogo + ".png");
                imgL.ScalePercent(50);
                imgL.SetAbsolutePosition(493, 795);
                _doc.Add(imgL);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(20, 720);
            _cb.ShowText("EMPRESA: " + convenio.RazaoSocial);
            _cb.EndText();
        }

        /// <summary>
        /// The exits come in order: a caller error draws only that text with no header; a null
        /// response draws the header and a "no report" notice; an Erro item draws the header and
        /// its description; otherwise the full statement follows.
        /// </summary>
        private void Report(DateTime anoCalendario, Convenio convenio, RespostaIR respostaIr, UsuarioEmpresaContratante empresa, string erro)
        {
            if (erro != null)
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(130, 500);
                _cb.ShowText(erro);
                _cb.EndText();
                return;
            }

            Cabecalho(convenio);
            DemonstrativoIR demonstrativoIr;
            if (respostaIr != null)
            {
                // Exact type comparison, so a subclass of Erro does not match; a null Item throws
                // here and GerarPdf reports the failure.
                if (respostaIr.Item.GetType() == typeof(Erro))
                {
                    var erroRetorno = respostaIr.Item as Erro;

                    if (erroRetorno != null)
                    {
                        // The description wraps between x 20 and 570 with 15-point leading and is
                        // centered.
                        _ct.SetSimpleColumn(new Phrase(new Chunk(erroRetorno.DescricaoCompleta(), FontFactory.GetFont("Helvetica-Bold", 12F, Font.NORMAL))), 20, 640, 570, 50, 15, Element.ALIGN_CENTER);
                        _ct.Go();
                    }

                    return;
                }
            }
            else
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(130, 500);
                _cb.ShowText("NÃO HÁ INFORME DE RENDIMENTO PARA ESTE CONTRATANTE EM " + (anoCalendario.Year));
                _cb.EndText();

                return;
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(20, 700);
            // The digits are parsed as a number and formatted to 14 places with literal
            // punctuation, which restores leading zeros: "01234567000189" becomes
            // "01.234.567/0001-89".
            _cb.ShowText("CNPJ: " + Convert.ToUInt64(convenio.Cnpj).ToString(@"00\.000\.000\/0000\-00"));
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(20, 680);
            // The 78-character limit covers the label prefix too, because the prefix is added
            // before Truncate.
            _cb.ShowText((("ENDEREÇO: " + convenio.RetornaEndereco()).Truncate(78)));
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(20, 660);
            _cb.ShowText((("CONTATO: " + convenio.Contato).Truncate(78)));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(80, 630);
            _cb.ShowText("DEMONSTRATIVO DE PAGAMENTOS DE SERVIÇOS MÉDICOS E DE SAÚDE");
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 12);
            _cb.SetTextMatrix(232, 610);
            _cb.ShowText("ANO CALENDÁRIO " + (anoCalendario.Year));
            _cb.EndText();
            // If Item is neither Erro nor DemonstrativoIR, the cast gives null and the next member
            // access throws, which GerarPdf catches.
            demonstrativoIr = respostaIr.Item as DemonstrativoIR;


            // The first beneficiary whose Parentesco matches "TITULAR" in any case is the holder;
            // a null list yields null through ?., so the holder block is skipped.
            var contratante = demonstrativoIr.Beneficiarios?.FirstOrDefault(x => x.Parentesco.ToUpper().Equals("TITULAR"));
            if (contratante != null)
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(20, 580);
                _cb.ShowText("CONTRATANTE:");
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 10);
                _cb.SetTextMatrix(105, 580);
                _cb.ShowText((contratante.Nome).Truncate(45));
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(415, 580);
                _cb.ShowText("CPF:");
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 10);
                _cb.SetTextMatrix(445, 580);
                // The CPF is padded to 11 digits: "01234567890" becomes "012.345.678-90".
                _cb.ShowText(Convert.ToUInt64(contratante.CPF).ToString(@"000\.000\.000\-00"));
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(20, 560);
                _cb.ShowText("CÓDIGO CONTRATO:");
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 10);
                _cb.SetTextMatrix(130, 560);
                _cb.ShowText(demonstrativoIr.CodigoContrato ?? string.Empty);
                _cb.EndText();
            }

            // Gray bar from y 520 to 540 across x 20 to 575; the fill is reset to black so the
            // labels and rows drawn afterwards are not gray.
            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(20, 520, 555, 20);
            _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);

            // A zero total is checked before the beneficiary list, so it shows the notice under
            // the bar with no column labels or rows.
            if (demonstrativoIr.ValorTotal == 0M)
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(130, 500);
                _cb.ShowText("NÃO HÁ INFORME DE RENDIMENTO PARA ESTE CONTRATANTE EM " + (anoCalendario.Year));
                _cb.EndText();
                return;
            }

            // A null list gets company-style labels; a non-null list gets beneficiary columns plus
            // the note at the bottom of the page.
            if (demonstrativoIr.Beneficiarios == null)
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(30, 527);
                _cb.ShowText("Contratante");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(320, 527);
                _cb.ShowText("CNPJ");
                _cb.EndText();
            }
            else
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(80, 527);
                _cb.ShowText("Beneficiário");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(255, 527);
                _cb.ShowText("Data Nascimento");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(370, 527);
                _cb.ShowText("CPF");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                _cb.SetTextMatrix(435, 527);
                _cb.ShowText("Parentesco");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
                _cb.SetTextMatrix(275, 50);
                _cb.ShowText("ATENÇÃO:");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
                _cb.SetTextMatrix(70, 40);
                _cb.ShowText("O contribuinte deverá informar-se na legislação do Imposto de Renda sobre dependentes válidos para abatimento na base de IR");
                _cb.EndText();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
                _cb.SetTextMatrix(197, 30);
                _cb.ShowText("IR - LEI nº9.250 de 26 de dezembro de 1995 - Artigo 35º");
                _cb.EndText();
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(525, 527);
            _cb.ShowText("Valor");
            _cb.EndText();
            // Rows start just under the bar's bottom edge at 520 and step down 20 points each.
            int y = 520;
            // The layout depends on whether a company user was passed, not on the beneficiary
            // list. With no company and a null list, no rows are drawn.
            if (empresa == null)
            {
                if (demonstrativoIr.Beneficiarios != null)
                foreach (var item in demonstrativoIr.Beneficiarios)
                {
                    // The first row sits at y 500, the next at 480, each with a gray separator 5
                    // points below its baseline.
                    y -= 20;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                    _cb.SetTextMatrix(20, y);
                    _cb.ShowText((item.Nome).Truncate(36));
                    _cb.SetTextMatrix(270, y);
                    // Only the dashes change, so "1980-05-12" prints as "1980/05/12" with its
                    // order kept.
                    _cb.ShowText(item.DataNascimento.Replace("-", "/"));
                    _cb.SetTextMatrix(350, y);
                    _cb.ShowText(Convert.ToUInt64(item.CPF).ToString(@"000\.000\.000\-00"));
                    _cb.SetTextMatrix(440, y);
                    _cb.ShowText(item.Parentesco);
                    _cb.SetTextMatrix(515, y);
                    // Amounts use the current culture's currency format; PadLeft(5) changes only
                    // strings shorter than five characters, and the text starts at x 515.
                    _cb.ShowText(item.Valor.ToString("C", CultureInfo.CurrentCulture).PadLeft(5));
                    _cb.EndText();
                    _cb.SetColorStroke(BaseColor.Gray);
                    _cb.MoveTo(20, y - 5);
                    _cb.LineTo(575, y - 5);
                    _cb.ClosePathStroke();
                }

                // The total goes 40 points under the last row: with three rows y ends at 460, then
                // 420.
                y -= 40;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(440, y);
                _cb.ShowText("Total Geral:");
                _cb.SetTextMatrix(515, y);
                _cb.ShowText(demonstrativoIr.ValorTotal.ToString("C", CultureInfo.CurrentCulture).PadLeft(5));
                _cb.EndText();
            }
            else
            {
                // One row at y 500 shows the contracting company's own name and CNPJ, not the
                // convenio's, with the full total as its value.
                y -= 20;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(30, y);
                _cb.ShowText((empresa.EmpresaContratante.RazaoSocial));
                _cb.SetTextMatrix(302, y);
                _cb.ShowText(Convert.ToUInt64(empresa.EmpresaContratante.Cnpj).ToString(@"00\.000\.000\/0000\-00"));
                _cb.EndText();
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, y - 5);
                _cb.LineTo(575, y - 5);
                _cb.ClosePathStroke();
                _cb.BeginText();
                _cb.SetTextMatrix(515, y);
                _cb.ShowText(demonstrativoIr.ValorTotal.ToString("C", CultureInfo.CurrentCulture).PadLeft(5));
                _cb.EndText();
            }

            // The place-and-date line uses local time with the month name in the current culture;
            // its box starts 70 points under y, so after the single company row it sits at y 430.
            DateTime now = DateTime.Now;
            _ct.SetSimpleColumn(new Phrase(new Chunk(
                    convenio.Municipio + " - " + convenio.Uf + ", " + now.Day + " de " + now.ToString("MMMM") + " de " + now.ToString("yyyy"), FontFactory.GetFont("Helvetica-Bold", 12F, Font.NORMAL))), 17, y - 70, 570, 50, 15,
                Element.ALIGN_CENTER);
            _ct.Go();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            // The responsibility footer has a fixed position at y 100, whatever the number of
            // rows.
            _cb.SetTextMatrix(20, 100);
            _cb.ShowText("RESPONSABILIDADE PELAS INFORMAÇÕES:");
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(200, 100);
            // A null company name prints as empty text here, unlike in the header.
            _cb.ShowText(convenio.RazaoSocial ?? "");
            _cb.EndText();
        }
    }
}
