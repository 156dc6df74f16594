/*
 * Renders a PDF of service counts per professional into a byte array, showing each professional's
 * total followed by an indented line for each of their services. GerarPdf sets up the document and
 * writer, then runs Cabecalho, Conteudo and Rodape in that order over the shared _doc, _cb and
 * _altura. Conteudo and Rodape lower _altura before each line and then call VerificarPagina, which
 * starts a new page and moves the cursor to the top margin when the line would fall below the
 * bottom margin. Rodape continues from the cursor Conteudo leaves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.Clinic.Pdf.Pdfs
{

    /// <summary>
    /// Builds the service summary PDF in memory, grouped by professional and then by service. It
    /// uses the same thread-static state as the appointment report and adds pages as needed.
    /// </summary>
    public class RelatorioAtendimento
    {
        [ThreadStatic] private static Document _doc;

        [ThreadStatic] private static MemoryStream _output;
        [ThreadStatic] private static iTextSharp.text.pdf.PdfContentByte _cb;
        /// <summary>
        /// Vertical cursor in points, lowered before each line is drawn and reset by
        /// VerificarPagina on a page break.
        /// </summary>
        [ThreadStatic] private static int _altura;
        public static byte[] GerarPdf(
            Dictionary<string,
            Dictionary<string, int>> atendimentos, DateTime inicio, DateTime fim)
        {

            try
            {
                // Here Top (842 minus 50, so 792) and Bottom (30) both drive layout, through
                // VerificarPagina.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
                // Add meta information to the document
                _doc.AddTitle("Relatorio de Atendimentos ");
                _doc.AddAuthor("Dratarel Tecnologia");

                _doc.Open();

                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);

                Cabecalho(inicio, fim);
                Conteudo(atendimentos);
                Rodape(atendimentos);

                // Close finishes the PDF in _output, so ToArray runs only afterwards.
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                // Printed and rethrown unchanged, so no bytes are returned on failure.
                Console.WriteLine(e);
                throw;
            }

        }

        /// <summary>
        /// espaco is the room the coming line needs below its baseline. With Bottom at 30,
        /// VerificarPagina(7) breaks when _altura is under 37, and the cursor then jumps to Top,
        /// 792 on A4 with a 50-point top margin. Callers lower the cursor first, so the check
        /// applies to the line about to be drawn.
        /// </summary>
        private static void VerificarPagina(int espaco)
        {
            if (_altura - espaco < _doc.Bottom)
            {
                _doc.NewPage();
                _altura = (int)_doc.Top;
            }
        }





        /// <summary>
        /// Drawn at fixed positions on the first page only.
        /// </summary>
        private static void Cabecalho(DateTime inicio, DateTime fim)
        {

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_OBLIQUE).BaseFont, 18);
            _cb.SetTextMatrix(35, 800);
            _cb.ShowText("Relatório de Atendimentos");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 10);
            _cb.SetTextMatrix(320, 800);
            _cb.ShowText(" De: " + inicio.ToString("dd/MM/yyyy") + " Até: " + fim.ToString("dd/MM/yyyy"));
            _cb.EndText();

            _cb.SetRgbColorFill(25, 118, 210);
            _cb.MoveTo(10, 790);
            _cb.LineTo(500, 790);
            _cb.LineTo(500, 788);
            _cb.LineTo(10, 788);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);
        }

        private static void Conteudo(Dictionary<string, Dictionary<string, int>> atendimentos)
        {

            // Gray headings with 1-point underlines; the first column is labeled with a fixed name
            // heading.
            _cb.SetRgbColorFill(128, 128, 128);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 13);
            _cb.SetTextMatrix(30, 750);
            _cb.ShowText("Nome");
            _cb.EndText();
            _cb.MoveTo(26, 745);
            _cb.LineTo(80, 745);
            _cb.LineTo(80, 744);
            _cb.LineTo(26, 744);
            _cb.Fill();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 13);
            _cb.SetTextMatrix(300, 750);
            _cb.ShowText("Nro. Atendimentos");
            _cb.EndText();

            _cb.MoveTo(296, 745);
            _cb.LineTo(420, 745);
            _cb.LineTo(420, 744);
            _cb.LineTo(296, 744);
            _cb.Fill();
            _cb.SetRgbColorFill(0, 0, 0);

            // The first professional line lands at 724, which is 760 minus 20 and then 16.
            _altura = 760;
            var cont = 0;
            foreach (KeyValuePair<string, Dictionary<string, int>> x in atendimentos)
            {
                cont += 1;
                _altura -= 20;
                if (cont % 2 == 0)
                {
                    _cb.SetRgbColorFill(245, 245, 245);
                    _cb.MoveTo(0, _altura + 12);
                    _cb.SetRgbColorFill(0, 0, 0);
                }
                _altura -= 16;
                // 7 points are reserved so the underline at _altura minus 7 stays above the bottom
                // margin.
                VerificarPagina(7);
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
                _cb.SetTextMatrix(35, _altura);
                _cb.ShowText(x.Key);
                _cb.EndText();

                _cb.SetRgbColorFill(25, 118, 210);
                _cb.MoveTo(30, _altura - 7);
                _cb.LineTo(55, _altura - 7);
                _cb.LineTo(55, _altura - 6);
                _cb.LineTo(30, _altura - 6);
                _cb.Fill();
                _cb.SetRgbColorFill(0, 0, 0);
                // The number beside each professional is the sum of their service counts; for
                // example, services with 3 and 5 give 8. An empty inner dictionary gives 0 and no
                // service lines.
                int sum = 0;
                foreach (int d in x.Value.Values)
                {
                    sum += d;
                }

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
                _cb.SetTextMatrix(305, _altura);
                _cb.ShowText(sum.ToString());
                _cb.EndText();

                // Each service line sits 18 points lower, indented to x 40 in a 9-point font;
                // VerificarPagina(0) only requires the baseline itself to stay above the bottom
                // margin.
                foreach (KeyValuePair<string, int> y in x.Value)
                {
                    _altura -= 18;
                    VerificarPagina(0);
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                    _cb.SetTextMatrix(40, _altura);
                    _cb.ShowText(y.Key);
                    _cb.EndText();

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                    _cb.SetTextMatrix(305, _altura);
                    _cb.ShowText(y.Value.ToString());
                    _cb.EndText();
                }
            }
        }

        private static void Rodape(Dictionary<string, Dictionary<string, int>> atendimentos)
        {
            // The summary starts 30 points below the last line, and 25 more are reserved because
            // the totals are drawn at _altura minus 25. After a break, the heading goes to 792 and
            // the totals to 767.
            _altura -= 30;
            VerificarPagina(25);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(240, _altura);
            _cb.ShowText("RESUMO");
            _cb.EndText();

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
            // The professional count is drawn at x 135, and the service total at x 415.
            _cb.ShowText("Total Profissionais: ");
            _cb.EndText();

            // totalProfissionais counts professionals, and totalAtendimentos sums every service count
            // across all of them as an unchecked int. With empty input both are 0.
            var totalProfissionais = 0;
            var totalAtendimentos = 0;
            foreach (var serv in atendimentos)
            {
                totalProfissionais = totalProfissionais+ 1;
                foreach (int d in serv.Value.Values)
                {
                    totalAtendimentos += d;
                }
            }


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(135, _altura - 25);
            _cb.ShowText(totalProfissionais.ToString());
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(300, _altura - 25);
            _cb.ShowText("Total Atendimentos: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 11);
            _cb.SetTextMatrix(415, _altura - 25);

            _cb.ShowText(totalAtendimentos.ToString());
            _cb.EndText();


        }
    }
}
