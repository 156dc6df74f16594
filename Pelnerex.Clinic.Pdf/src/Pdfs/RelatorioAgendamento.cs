/*
 * Renders a PDF report of appointment counts per group and returns it as a byte array. GerarPdf
 * creates the document, writer and content byte, then calls Cabecalho, Conteudo and Rodape in that
 * order. Each of these draws at absolute coordinates through _cb. Conteudo leaves _altura at the
 * last row, and Rodape continues from that cursor, so the summary lands below the rows. Grouping
 * by Status picks an underline color from each status label, while the other groupings use a fixed
 * blue.
 */
using System;
using System.IO;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.Clinic.Pdf.Pdfs
{

    /// <summary>
    /// Builds the appointment summary PDF in memory. All state lives in thread-static fields, so
    /// each calling thread has its own document, stream and cursor.
    /// </summary>
    public class RelatorioAgendamento
    {
        /// <summary>
        /// Set fresh on each GerarPdf call; later steps use it for BottomMargin and NewPage.
        /// </summary>
        [ThreadStatic] private static Document _doc;
        [ThreadStatic] private static MemoryStream _output;
        /// <summary>
        /// Every drawing call goes through this direct content, with positions in points measured
        /// from the page's bottom-left corner.
        /// </summary>
        [ThreadStatic] private static iTextSharp.text.pdf.PdfContentByte _cb;
        [ThreadStatic] private static iTextSharp.text.pdf.ColumnText _ct;
        /// <summary>
        /// Vertical cursor in points; Conteudo sets and lowers it, and Rodape continues from the
        /// value Conteudo left.
        /// </summary>
        [ThreadStatic] private static int _altura;
        /// <summary>
        /// Expects one entry per group, with its appointment count. Each row moves the cursor down
        /// 36 points from 760; when the bottom margin is reached a new page starts at 760.
        /// </summary>
        public static byte[] GerarPdf(
            
            Dictionary<string, int> agendamentos, DateTime inicio, DateTime fim, FiltroRelatorioAgendamento filtro) {

            try
            {
                // A4 with left, right, top and bottom margins of 30, 30, 50 and 30; of these, only
                // the bottom margin takes part in layout, through the page-break checks.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                // The writer is bound to _doc and _output before Open, so everything drawn
                // afterwards is written into the memory stream.
                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
                // Add meta information to the document
                _doc.AddTitle("Relatorio de Agendamentos ");
                _doc.AddAuthor("Pelnerex Tecnologia");

                // The document is opened before anything is drawn through the writer's
                // DirectContent.
                _doc.Open();

                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);
                Cabecalho(agendamentos, inicio, fim, filtro);
                Conteudo(agendamentos, filtro);
                Rodape(agendamentos, filtro);

                // Close finishes writing the PDF into _output, so the bytes are taken only after
                // it; MemoryStream.ToArray still returns the data even if the stream was closed
                // along with the document.
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                // The failure is printed and rethrown unchanged, so the caller sees the original
                // exception and gets no bytes.
                Console.WriteLine(e);
                throw;
            } 
        }



 

      

        private static void Cabecalho(
            Dictionary<string, int> agendamentos, DateTime inicio, DateTime fim, FiltroRelatorioAgendamento filtroNome)
        
        {

            // Title and period are drawn at fixed positions near the top of the 842-point-high A4
            // page, on the first page only.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_OBLIQUE).BaseFont, 18);
            _cb.SetTextMatrix(35, 800);
            _cb.ShowText("Relatório de Agendamentos");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 10);
            _cb.SetTextMatrix(320, 800);
            // Each date is written as two-digit day and month and four-digit year, separated by
            // slashes.
            _cb.ShowText(" De: " + inicio.ToString("dd/MM/yyyy") + " Até: " + fim.ToString("dd/MM/yyyy"));
            _cb.EndText();

            // The four path points trace a 490-by-2-point rectangle that Fill paints blue; the
            // fill goes back to black so later text is not drawn blue.
            _cb.SetRgbColorFill(25, 118, 210);
            _cb.MoveTo(10, 790);
            _cb.LineTo(500, 790);
            _cb.LineTo(500, 788);
            _cb.LineTo(10, 788);
            _cb.Fill();
            _cb.SetRgbColorFill(0,0,0);
        }

        private static void Conteudo(Dictionary<string, int> agendamentos, FiltroRelatorioAgendamento filtro)
        {
            
            // The headings are gray, and the first heading is the filter's description, so its
            // label follows the chosen grouping.
            _cb.SetRgbColorFill(128, 128, 128);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 13);
            _cb.SetTextMatrix(30, 750);
            _cb.ShowText(filtro.GetDescription());
            _cb.EndText();
            // A 1-point-high filled rectangle under each heading acts as its underline.
            _cb.MoveTo(26, 745);
            _cb.LineTo(80, 745);
            _cb.LineTo(80, 744);
            _cb.LineTo(26, 744);
            _cb.Fill();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 13);
            _cb.SetTextMatrix(300, 750);
            _cb.ShowText("Nro. Agendamentos");
            _cb.EndText();

            _cb.MoveTo(296, 745);
            _cb.LineTo(420, 745);
            _cb.LineTo(420, 744);
            _cb.LineTo(296, 744);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);
            // The cursor starts at 760 on the first page and again after every page break,
            // although the heading block exists only on the first page.
            _altura = 760;
            var cont = 0;
            foreach (KeyValuePair<string, int> x in agendamentos)
            {
                // A row needs 36 points plus the 7-point underline drop, so 43 are reserved. With
                // bottom margin 30, a break happens once _altura is below 73: rows land at 724,
                // 688, … 40, which fits 20 rows on the first page and sends the 21st to a new
                // page.
                if (_altura - 43 < _doc.BottomMargin)
                {
                    _doc.NewPage();
                    _altura = 760;
                }
                cont += 1;
                _altura -= 20;
                if (cont %2 == 0 )
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, _altura + 12);
                    _cb.SetRgbColorFill(0, 0, 0);
                }
                _altura -= 16;
                _cb.BeginText();
                // The group name goes in the left column at x 35, and its count at x 305 on the
                // same baseline.
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
                _cb.SetTextMatrix(35, _altura);
                _cb.ShowText(x.Key);
                _cb.EndText();

                // Blue for the four name-based groupings; for Status the color comes from the
                // upper-cased key, so any letter case of a listed label matches. An unlisted
                // status, or a filter outside these cases, keeps the black fill set earlier.
                switch (filtro)
                {
                    case FiltroRelatorioAgendamento.Convenio:
                    case FiltroRelatorioAgendamento.Profissional:
                    case FiltroRelatorioAgendamento.Procedimento:
                    case FiltroRelatorioAgendamento.Paciente:
                        _cb.SetRgbColorFill(25, 118, 210);
                        break;
                    case FiltroRelatorioAgendamento.Status:
                        switch (x.Key.ToUpper())
                        {

                            case "CONFIRMADO":
                                _cb.SetRgbColorFill(76, 175, 80);
                                break;
                            case "EM ESPERA":
                                _cb.SetRgbColorFill(255, 214, 0);
                                break;
                            case "FINALIZADO":
                                _cb.SetRgbColorFill(66, 165, 245);
                                break;
                            case "CANCELADO":
                                _cb.SetRgbColorFill(244, 67, 54);
                                break;
                            case "AGENDADO":
                                _cb.SetRgbColorFill(153, 153, 153);
                                break;
                        }
                        break;

                }
                // A bar from x 30 to 55, one point high and 6 to 7 points under the name baseline,
                // painted in the chosen color before the fill returns to black.
                _cb.MoveTo(30, _altura - 7);
                _cb.LineTo(55, _altura - 7);
                _cb.LineTo(55, _altura - 6);
                _cb.LineTo(30, _altura - 6);
                _cb.Fill();
                _cb.SetRgbColorFill(0, 0, 0);
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
                _cb.SetTextMatrix(305, _altura);
                _cb.ShowText(x.Value.ToString());
                _cb.EndText();
            }
        }

        private static void Rodape(Dictionary<string, int> agendamentos, FiltroRelatorioAgendamento filtro)
        {
            // 55 points are needed: 30 for the move down and 25 for the totals line. With bottom
            // margin 30 this breaks when _altura is below 85; after 20 rows (_altura 40), the
            // summary moves to a new page at 730, with totals at 705.
            if (_altura - 55 < _doc.BottomMargin)
            {
                _doc.NewPage();
                _altura = 760;
            }
            _altura -= 30;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(240, _altura);
            _cb.ShowText("RESUMO");
            _cb.EndText();

            // A 2-point blue rule from x 20 to 500 just under the heading.
            _cb.SetRgbColorFill(25, 118, 210);
            _cb.MoveTo(20, _altura - 9);
            _cb.LineTo(500, _altura - 9);
            _cb.LineTo(500, _altura - 7);
            _cb.LineTo(20, _altura - 7);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(25, _altura - 25);
            // Only four filters get a label here; for Status nothing is written, though the group
            // count is still drawn at x 135.
            switch (filtro)
            {
                case  FiltroRelatorioAgendamento.Convenio:
                    _cb.ShowText("Total Convênios: ");
                    break;
                case FiltroRelatorioAgendamento.Procedimento:
                    _cb.ShowText("Total Procedimento: ");
                    break;
                case FiltroRelatorioAgendamento.Paciente:
                    _cb.ShowText("Total Pacientes: ");
                    break;
                case FiltroRelatorioAgendamento.Profissional:
                    _cb.ShowText("Total Profissionais: ");
                    break;
            }
            _cb.EndText();

            // Entries are counted one by one; for example, three groups with 4, 7 and 2
            // appointments give 3 groups here and a total of 13 below.
            var quantidadeGrupos = 0;
            foreach (var rel in agendamentos)
            {
                quantidadeGrupos = quantidadeGrupos+ 1;
            }
            var totalGrupos = quantidadeGrupos;

            // Summed as an int; in an unchecked context, a total past int.MaxValue wraps around.
            int tot = 0;
            foreach (var xa in agendamentos)
            {
                tot +=  xa.Value;
            }
            

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(135, _altura - 25);
            _cb.ShowText(totalGrupos.ToString());
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(300, _altura - 25);
            _cb.ShowText("Total Agendamentos: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(415, _altura - 25);
            _cb.ShowText(tot.ToString());
            _cb.EndText();
        }
    }
}
