/*
 * Builds a landscape A4 surgery report from a map of group name to row name to per-day counts, and
 * returns its bytes. GerarPdf holds a lock while it resets the shared static fields, draws the
 * header through Cabecalho, prints the summary totals, and then calls Conteudo for the detail and
 * cancellation groups. All vertical placement goes through one cursor, Altura. Its setter starts a
 * new page and redraws the header whenever a value of 15 or less is assigned, so callers only
 * subtract row heights. Cabecalho's day columns and Conteudo's count columns share the same x
 * origin and 22-point step, so the i-th count lands under the i-th day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class CirurgiasPdf
    {
        private static readonly object _sync = new object();
        private static Document _doc;
        private static MemoryStream _output;
        private static PdfContentByte _cb;
        private static ColumnText _ct;
        private static int _numberPages;
        private static string _titulo;
        private static DateTime _inicio;
        private static DateTime _fim;
        private const int AlturaMax = 580;

        /// <summary>
        /// Every field is static and reset here, so calls are serialized. dados must
        /// contain a "TOTAIS" key or the summary loop throws; "MOTIVO DE CANCELAMENTO" rows print
        /// under their own heading, other keys print as detail groups.
        /// </summary>
        public static byte[] GerarPdf(Dictionary<string, Dictionary<string, int[]>> dados, DateTime inicio, DateTime fim)
        {
            // The lock's body is the whole try statement, so the lock is released whether the
            // report finishes or rethrows.
            lock (_sync)
            try
            {
                _inicio = inicio;
                _fim = fim;
                _titulo = String.Format("RELATÓRIO DE CIRURGIAS DE {0}/{1}/{2} À {3}/{4}/{5}", inicio.Day, inicio.Month, inicio.Year, fim.Day, fim.Month, fim.Year);

                // This runs before _doc is created, but 580 is above the page-break threshold, so
                // the setter does not reach _doc.NewPage here.
                Altura = AlturaMax;

                _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
                _output = new MemoryStream();
                var writer = PdfWriter.GetInstance(_doc, _output);

                _doc.AddTitle(_titulo);
                _doc.Open();

                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);

                _numberPages = 1;

                // Draws the title, the DETALHES band at 500 and the day numbers at 485 for page 1;
                // the summary then draws above them at fixed positions.
                Cabecalho(_inicio, _fim);

                //-------------------------------------------Resumo

                var x = 43;
                Altura = 518;

                // The gray band runs from about Altura + 7 to Altura + 19, which is 525 to 537
                // when Altura is 518, behind the RESUMO heading.
                _cb.SetRgbColorFill(210, 210, 210);
                _cb.MoveTo(0, Altura + 17);
                _cb.LineTo(850, Altura + 19);
                _cb.LineTo(850, Altura + 8);
                _cb.LineTo(0, Altura + 7);
                _cb.FillStroke();
                _cb.SetRgbColorFill(0, 0, 0);

                _ct.SetSimpleColumn(new Phrase(new Chunk("RESUMO " + _titulo, FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))), 0, Altura + 25, 850, 15, 15, Element.ALIGN_CENTER);
                _ct.Go();

                // The totals start at x 293 and step 100 points. Each key is drawn at x - 12, and
                // index 0 of its array is drawn 8 points lower at x + 25.
                x += 250;
                foreach (var dado in dados["TOTAIS"])
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                    _cb.SetTextMatrix(x - 12, Altura);
                    _cb.ShowText(dado.Key);
                    _cb.SetTextMatrix(x + 25, Altura - 8);
                    _cb.ShowText(dado.Value[0].ToString());
                    _cb.EndText();
                    x += 100;
                }

                // Conteudo subtracts 10 more, so the first group label sits at 480, just under the
                // day numbers.
                Altura = 490;

                Conteudo(dados);

                _doc.Close();

                // The closed document's bytes pass through the GerarPaginacao extension with false
                // before being returned.
                return _output.ToArray().GerarPaginacao(false).ToArray();
            }
            catch (Exception ex)
            {
                // Logs the exception, then rethrows with throw; so the caller keeps the original
                // stack trace.
                Console.WriteLine(ex);
                throw;
            }
        }

        private static int _altura;

        /// <summary>
        /// Vertical cursor in PDF points, measured up from the page bottom. Assigning 15 or less
        /// starts a new page, increments _numberPages and runs Cabecalho, which leaves the cursor
        /// at 505 on later pages. For example, at 20, Altura -= 10 stores 10, a page break follows,
        /// and the next row is drawn at 505.
        /// </summary>
        private static int Altura
        {
            get
            {
                return _altura;
            }
            set
            {
                _altura = value;
                if (_altura <= 15)
                {
                    _doc.NewPage();
                    _numberPages += 1;
                    // The recursive assignment of 580 does not trigger another break. Cabecalho
                    // then moves the cursor to the later-page positions.
                    Altura = AlturaMax;
                    Cabecalho(_inicio, _fim);
                }
            }
        }

        private static long _soma;

        /// <summary>
        /// Draws the per-page header: the title, the gray DETALHES band, one day number per date
        /// and a TOTAL label. Positions differ between page 1 and later pages. It ends by leaving
        /// Altura where the first data row goes: 450 on page 1, 505 after that.
        /// </summary>
        private static void Cabecalho(DateTime dataInicio, DateTime dataFim)
        {
            _ct.AddTitulo(_doc.PageSize, _titulo);

            if (_numberPages >= 2)
            {
                Altura = 530;
            }
            else
            {
                Altura = 500;
            }

            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, Altura + 3);
            _cb.LineTo(850, Altura + 3);
            _cb.LineTo(850, Altura - 7);
            _cb.LineTo(0, Altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);

            _ct.SetSimpleColumn(new Phrase(new Chunk("DETALHES", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))), 0, Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();

            var x = 45;
            Altura = 485;

            if (_numberPages >= 2)
            {
                Altura = 515;
            }
            else
            {
                Altura = 485;
            }

            x += 75;

            // The date range is inclusive, and if dataFim is before dataInicio no day columns
            // appear. For example, the 1st to the 3rd prints 1, 2 and 3 at x 108, 130 and 152.
            for (var date = dataInicio; date <= dataFim; date = date.AddDays(1))
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(x - 12, Altura);
                _cb.ShowText(date.Day.ToString());
                _cb.EndText();

                x += 22;
            }

            // After n days x is 120 + 22n, so TOTAL lands at 114 + 22n, near Conteudo's row sums
            // at 120 + 22n. With 3 days that is 180 against 186.
            x += 19;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x - 25, Altura);
            _cb.ShowText("TOTAL");
            _cb.EndText();

            if (_numberPages >= 2)
            {
                Altura = 505;
            }
            else
            {
                Altura = 450;
            }
        }

        /// <summary>
        /// Prints every group except TOTAIS and MOTIVO DE CANCELAMENTO in dictionary order. It then
        /// draws a CIRURGIAS CANCELADAS band and runs a second pass for the cancellation group
        /// only. Each row takes 10 points and each group ends with 5 more; every decrement goes
        /// through the Altura setter, so page breaks happen on their own.
        /// </summary>
        private static void Conteudo(Dictionary<string, Dictionary<string, int[]>> dados)
        {
            int incremento;
            Altura -= 10;
            var x = 45;

            foreach (var item in dados)
            {
                if (item.Key.Equals("MOTIVO DE CANCELAMENTO") || item.Key.Equals("TOTAIS"))
                    continue;

                incremento = 0;
                x = 45;
                // The PERÍODO label is raised 5 points above the position other group labels use.
                if (item.Key.Equals("PERÍODO"))
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                    _cb.SetTextMatrix(x - 40, Altura + 5);
                    _cb.ShowText(item.Key.Truncate(22));
                    _cb.EndText();
                }
                else
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                    _cb.SetTextMatrix(x - 40, Altura);
                    _cb.ShowText(item.Key.Truncate(22));
                    _cb.EndText();
                }

                Altura -= 8;

                var soma = 0;

                // incremento restarts for each group, so shading starts on each group's second
                // row.
                foreach (var dado in item.Value)
                {
                    incremento += 1;

                    x = 45;
                    soma = 0;

                    // The light band is filled before the row text is drawn, so it sits behind the
                    // text.
                    if (incremento % 2 == 0)
                    {
                        _cb.SetRgbColorFill(245, 245, 245);
                        _cb.MoveTo(0, Altura + 7);
                        _cb.LineTo(850, Altura + 7);
                        _cb.LineTo(850, Altura - 3);
                        _cb.LineTo(0, Altura - 3);
                        _cb.Fill();
                        _cb.SetRgbColorFill(0, 0, 0);
                    }

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(x - 35, Altura);
                    _cb.ShowText(dado.Key.Truncate(20));
                    _cb.EndText();

                    x = 108;

                    foreach (var qtd in dado.Value)
                    {
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(x, Altura);
                        // Zero counts are shown as a dash but still added to the sum. With 3
                        // values, x ends at 174 and the sum is drawn at 186.
                        _cb.ShowText(qtd == 0 ? "-".Truncate(20) : qtd.ToString().Truncate(20));
                        _cb.EndText();
                        soma += qtd;
                        x += 22;
                    }
                    x += 12;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                    _cb.SetTextMatrix(x, Altura);
                    _cb.ShowText(soma.ToString().Truncate(20));
                    _cb.EndText();

                    Altura -= 10;
                }

                Altura -= 5;
            }

            // This band is drawn whether or not dados has a MOTIVO DE CANCELAMENTO key.
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0, Altura + 3);
            _cb.LineTo(850, Altura + 3);
            _cb.LineTo(850, Altura - 7);
            _cb.LineTo(0, Altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);
            _ct.SetSimpleColumn(new Phrase(new Chunk("CIRURGIAS CANCELADAS", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))), 0, Altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();
            Altura -= 15;

            foreach (var item in dados)
            {
                if (item.Key.Equals("MOTIVO DE CANCELAMENTO"))
                {
                    incremento = 0;
                    x = 45;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                    _cb.SetTextMatrix(x - 40, Altura);
                    _cb.ShowText(item.Key.Truncate(22));
                    _cb.EndText();

                    Altura -= 8;

                    var soma = 0;

                    foreach (var dado in item.Value)
                    {
                        incremento += 1;

                        x = 45;
                        soma = 0;

                        if (incremento % 2 == 0)
                        {
                            _cb.SetRgbColorFill(245, 245, 245);
                            _cb.MoveTo(0, Altura + 7);
                            _cb.LineTo(850, Altura + 7);
                            _cb.LineTo(850, Altura - 3);
                            _cb.LineTo(0, Altura - 3);
                            _cb.Fill();
                            _cb.SetRgbColorFill(0, 0, 0);
                        }

                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                        _cb.SetTextMatrix(x - 35, Altura);
                        _cb.ShowText(dado.Key.Truncate(20));
                        _cb.EndText();

                        x = 108;

                        foreach (var qtd in dado.Value)
                        {
                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                            _cb.SetTextMatrix(x, Altura);
                            _cb.ShowText(qtd == 0 ? "-".Truncate(20) : qtd.ToString().Truncate(20));
                            _cb.EndText();
                            soma += qtd;
                            x += 22;
                        }
                        x += 12;
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                        _cb.SetTextMatrix(x, Altura);
                        _cb.ShowText(soma.ToString().Truncate(20));
                        _cb.EndText();

                        Altura -= 10;
                    }

                    Altura -= 5;
                }
            }
        }
    }
}
