/*
 * Draws a single A4 patient record sheet at fixed coordinates. It places a centered title, a grid
 * with the patient's identification and contacts, and, when a last visit is given, a gray-banded
 * block with that visit's data and its non-cancelled procedures. Ruled lines then fill the space
 * down to the bottom. GerarPdf opens the document and stores the writer state in thread-static
 * fields, which Cabecalho and Conteudo then draw with, so those helpers work only after GerarPdf
 * has set the fields on the same thread. Any exception is returned as an error PDF.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Pdf.Util;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
namespace Pelnerex.Clinic.Pdf.Pdfs
{
    public class FichaPacientePdf
    {
        /// <summary>
        /// Static state is kept per thread, so two records generated at the same time do not
        /// share it.
        /// </summary>
        [ThreadStatic] private static MemoryStream _output;
        /// <summary>
        /// The writer's direct content: text and lines drawn here use absolute page coordinates,
        /// ignore the document margins and never flow onto another page.
        /// </summary>
        [ThreadStatic] private static PdfContentByte _cb;
        [ThreadStatic] private static Document _doc;

        /// <summary>
        /// Order matters: Open before taking DirectContent and drawing, then Close before reading
        /// _output, which only then holds the finished file.
        /// </summary>
        public static byte[] GerarPdf(Beneficiario paciente, Atendimento ultimoAtendimento)
        {
            try
            {
                _output = new MemoryStream();
                _doc = new Document(PageSize.A4, 20, 20, 80, 80);
                PdfWriter _writer = PdfWriter.GetInstance(_doc, _output);
                _doc.Open();

                // The title uses the text before the first space of the name; a null name throws
                // here and the caller gets the error PDF.
                _doc.AddTitle($"Ficha {paciente.Nome.Split(" ")[0]}");
                _doc.AddAuthor("Pelnerex Tecnologia");

                _cb = _writer.DirectContent;
                _cb.SetLineWidth(0.5f);

                // Helpers run in this order on the one page opened above.
                Cabecalho();
                
                Conteudo(paciente, ultimoAtendimento);

                Rodape();

                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                return e.GerarPdf();
            }
        }
       

        private static void Rodape()
        {
        }

        /// <summary>
        /// Coordinates are in points from the bottom-left corner of the 595 x 842 A4 page. The
        /// three identification rows sit on baselines 763, 750 and 737, each bold label at a fixed
        /// x with its value just after it. Every piece of text has its own BeginText/EndText pair.
        /// </summary>
        private static void Conteudo(Beneficiario paciente, Atendimento ultimoAtendimento)
        {
            #region Informações Paciente
            //dados paciente
            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(35, 763);
            _cb.ShowText("Paciente: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(80, 763);
            // The name is cut by Truncate(30) because the next label starts at x 270 on the same
            // baseline.
            _cb.ShowText($"{paciente.Id} - {paciente.Nome.Truncate(30)}");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(270, 763);
            _cb.ShowText("Nascimento: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(330, 763);
            // A missing birth date prints nothing; "d" is the current culture's short date, not
            // the dd/MM/yyyy used for the visit date.
            _cb.ShowText(paciente.DataNascimento?.ToString("d") ?? "");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(415, 763);
            _cb.ShowText("Idade: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(445, 763);
            _cb.ShowText($"{paciente.Idade}");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(35, 750);
            _cb.ShowText("Endereço: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(83, 750);
            // A null address prints nothing; the 110-character cut keeps it on the 35 to 560 width
            // of the row.
            _cb.ShowText($"{paciente.EnderecoCompleto?.Truncate(110) ?? string.Empty}");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(35, 737);
            _cb.ShowText("E-mail: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(70, 737);
            _cb.ShowText($"{paciente.Email ?? string.Empty}");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(270, 737);
            _cb.ShowText("Tel. Fixo: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            // Example: 1133334444 is printed as " (11) 3333-4444"; the format string itself begins
            // with a space.
            _cb.SetTextMatrix(315, 737);
            // A phone whose digits, once the mask is removed, do not parse as a long is printed
            // as it is; a leading zero is lost in the conversion.
            _cb.ShowText(!string.IsNullOrWhiteSpace(paciente.TelefoneResidencial) ? (long.TryParse(paciente.TelefoneResidencial.RemoveMask(), out var telefoneResidencial) ? $"{telefoneResidencial: (##) ####-####}" : paciente.TelefoneResidencial) : string.Empty);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(415, 737);
            _cb.ShowText("Tel. Celular: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(470, 737);
            // # fills from the right, so 11987654321 gives " (11) 98765-4321", while a 10-digit
            // 1187654321 gives " (1) 18765-4321" and extra digits go into the first group.
            _cb.ShowText(!string.IsNullOrWhiteSpace(paciente.TelefoneCelular) ? (long.TryParse(paciente.TelefoneCelular.RemoveMask(), out var telefoneCelular) ? $"{telefoneCelular: (##) #####-####}" : paciente.TelefoneCelular) : string.Empty);
            _cb.EndText();

            #endregion

            // y is the baseline of the last row drawn and anchors the procedure list and the ruled
            // lines below it.
            int y = 0;
            #region Informações Último Atendimento

            if (ultimoAtendimento != null)
            {
                // The band spans y 717 to 729 and x 35 to 560. It is filled before the heading
                // text, and fill is reset to black afterwards because text is painted with the
                // fill color and would otherwise come out gray.
                _cb.SetColorFill(iTextSharp.text.BaseColor.LightGray);
                _cb.MoveTo(35, 717);
                _cb.LineTo(560, 717);
                _cb.LineTo(560, 729);
                _cb.LineTo(35, 729);
                _cb.Fill();
                _cb.SetColorFill(iTextSharp.text.BaseColor.Black);

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(40, 720);
                _cb.ShowText("Dados do Último Atendimento");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(35, 705);
                _cb.ShowText("Profissional / Prestador");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(40, 693);
                // ContratadoExecutante is not null-checked, so a visit without one throws and
                // yields the error PDF.
                _cb.ShowText($"{ultimoAtendimento.ContratadoExecutante.Nome.Truncate(45)}");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(290, 705);
                _cb.ShowText("Convênio");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(295, 693);
                _cb.ShowText($"{ultimoAtendimento.Convenio?.Nome.Truncate(12) ?? string.Empty}");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(370, 705);
                _cb.ShowText("Número Cartão");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(375, 693);
                // A missing card number becomes an empty string before the 20-character cut.
                _cb.ShowText($"{(ultimoAtendimento.BeneficiarioConvenio?.NumeroCartao ?? string.Empty).Truncate(20)}");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                _cb.SetTextMatrix(485, 705);
                _cb.ShowText("Data Atendimento");
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(490, 693);
                _cb.ShowText($"{ultimoAtendimento.DataAtendimento.ToString("dd/MM/yyyy")}");
                _cb.EndText();

                // 690 is three points below the value row at 693.
                y = 690;
            }
            else
            {
                // Without a visit, y stays at the last identification row, whose baseline is 737.
                y = 750;
            }
            #endregion

            #region Lista dos procedimentos realizados no ultimo atendimento
            if (ultimoAtendimento != null)
            {
                // Exames must be non-null even when empty.
                if (ultimoAtendimento.Exames.Any(x => !x.Cancelado))
                {
                    // Each procedure takes two lines 13 apart, its label and then its
                    // description, and moves y down past both.
                    foreach (var atendimentoExame in ultimoAtendimento.Exames.Where(x => !x.Cancelado))
                    {
                        // Example: starting from 690, the first procedure puts its label at 677
                        // and its description at 664, and the second at 651 and 638. Nothing adds
                        // a page, so from the 27th procedure the description baseline goes below
                        // 0, off the page.
                        y -= 13;

                        _cb.BeginText();
                        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
                        _cb.SetTextMatrix(35, y);
                        _cb.ShowText("Procedimento");
                        _cb.EndText();

                        _cb.BeginText();
                        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
                        // The decrement runs inside the argument, so y already holds the
                        // description's baseline once the call is made.
                        _cb.SetTextMatrix(40, y -= 13);
                        _cb.ShowText($"{atendimentoExame.Exame.Descricao.Truncate(92)}");
                        _cb.EndText();
                    }
                }
            }
            
            #endregion

            #region Traços de linhas
            _cb.SetColorFill(iTextSharp.text.BaseColor.Black);
            // Lines start 60 pt below y and repeat every 15 pt while above 30. With y = 750 that
            // gives 44 lines, from 690 down to 45; with y = 690 it gives 40 lines, from 630 down
            // to 45; when y is 90 or lower, none are drawn.
            for (int i = y - 60; i > 30; i -= 15)
            {
                _cb.MoveTo(35, i);
                _cb.LineTo(560, i);
                _cb.ClosePathStroke();
                
            }
            #endregion
        }

        /// <summary>
        /// Centers the 15 pt bold title in a column from x 20 to 570, near the top of the A4 page.
        /// </summary>
        private static void Cabecalho()
        {
            var ct = new ColumnText(_cb);
            ct.SetSimpleColumn(new Phrase(new Chunk($"FICHA DO PACIENTE", FontFactory.GetFont("Helvetica-Bold", 15, Font.NORMAL))), 20f, 830f, 570f, 50f, 15f, Element.ALIGN_CENTER);
            ct.Go();
        }
    }
}
