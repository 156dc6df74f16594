/*
 * Prints a list of record sections into one multi-page PDF. Each section starts on its own page
 * with its title and the patient's name, and its questions follow one after another, each drawn
 * according to its answer type. GerarPdf sets up the document, writer, stream, direct content
 * layer and column helper in plain static fields while holding a lock, then calls Conteudo, which
 * depends on those fields being set. Conteudo moves a vertical cursor, _altura, downward by fixed
 * amounts per answer type, and _posicaoInicial is the horizontal cursor for rows of options.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

using Fenbetec.Dominio.Extensoes;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class ImpressaoProntuariosPdf
    {
        /// <summary>
        /// These fields are shared by every thread; _bloqueio makes calls to GerarPdf run one at a
        /// time.
        /// </summary>
        private static Document _doc;
        private static MemoryStream _output;
        private static PdfContentByte _cb;
        private static ColumnText _ct;
        private const int AlturaMax = 570;
        /// <summary>
        /// The setter starts a new page once the value reaches 20 or less, then resets to AlturaMax
        /// through the setter again. Because 570 is above 20, the reset does not recurse further.
        /// Setting 15 calls NewPage and leaves the value at 570.
        /// </summary>
        private static int Altura { get => _altura;
            set
            {
                _altura = value;
                if (_altura <= 20)
                {
                    _doc.NewPage();
                    Altura = AlturaMax;
                }
            }
        }

        /// <summary>
        /// Vertical cursor in points from the page bottom; 815 is near the top of the 842-pt A4
        /// page.
        /// </summary>
        private static int _altura = 815;
        /// <summary>
        /// Horizontal cursor for option grids, reset to 17 at the start of each question and each
        /// row.
        /// </summary>
        private static int _posicaoInicial=17;
        private static readonly object _bloqueio = new object();

        public ImpressaoProntuariosPdf()
        {
        }

        /// <summary>
        /// The lock covers the whole try, so a second caller waits until this document is finished
        /// or the exception has left the method. The document title carries the patient's name in
        /// upper case.
        /// </summary>
        public static byte[] GerarPdf(List<AtendimentoSecaoProntuario> prontuarios, AtendimentoClinica atendimento)
        {
            lock (_bloqueio)
            try
            {
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                var writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("Prontuários de - " + atendimento.Beneficiario.Nome.ToUpper());
                _doc.AddAuthor("Dratarel Tecnologia");
                _doc.Open();

                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);

                Conteudo(prontuarios);
                // Close must come before ToArray so the stream holds the complete PDF.
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Must run only after GerarPdf has set the static fields. The cursor is reset first
        /// because its static value survives from the previous call.
        /// </summary>
        public static void Conteudo(List<AtendimentoSecaoProntuario> prontuarios)
        {
            var contador = 0;
            _altura = 815;
            foreach (var prontuario in prontuarios)
            {
                contador += 1;

                // The first section uses the page that Open created; each later section forces a
                // new page.
                if (contador > 1)
                    _doc.NewPage();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
                _cb.SetTextMatrix(215, 815);
                _cb.ShowText(prontuario.Descricao.ToUpper());
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
                _cb.SetTextMatrix(20, 786);
                _cb.ShowText("NOME COMPLETO: " + StringTools.Truncate(prontuario.AtendimentoClinica.Beneficiario.Nome, 80));
                _cb.EndText();

                _cb.Rectangle(12, 778, 570, 20);
                _cb.Stroke();

                // The cursor starts at the bottom of the header box, so the first question label
                // lands 15 pt lower, at 763.
                _altura = 778;

                foreach (var prontuarioPergunta in prontuario.Perguntas)
                {
                    // Page breaks are checked only once, before each question. A question that
                    // takes many rows, such as checkboxes with more than five options, can still
                    // run below the bottom margin.
                    if (_altura < 80)
                    {
                        _doc.NewPage();
                        _altura = 815;
                    }

                    // Every question first steps down 15 pt for its bold label, then its
                    // answer-type branch moves the cursor further. The branches are independent
                    // ifs, so a question whose type matches none of them shows only its label.
                    _altura -= 15;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
                    _cb.SetTextMatrix(12, _altura);
                    _cb.ShowText(prontuarioPergunta.Descricao);
                    _cb.EndText();

                    // The answer prints 13 pt under the label, then the cursor drops 17 and a
                    // 15-pt box is drawn with its bottom on the cursor. With a label at 763, the
                    // value sits at 750, the cursor moves to 746 and the box spans 746 to 761.
                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.TextoCurto)
                    {
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                        _cb.SetTextMatrix(15, _altura - 13);
                        _cb.ShowText(prontuarioPergunta.Resposta.Truncate(112) ?? " ");
                        _cb.EndText();

                        _altura -= 17;

                        _cb.Rectangle(12, _altura, 570, 15);
                        _cb.Stroke();
                    }

                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.TextoLongo)
                    {

                        // Long text goes through ColumnText so it wraps. It is justified
                        // (alignment 3) at 10-pt leading between x 15 and 578, starting from the
                        // label's own y and bounded below at 20. The cursor then drops 43, and the
                        // 40-pt box runs from the new cursor upward. From a label at 763 the box
                        // covers 720 to 760.
                        _ct.SetSimpleColumn(new Phrase(new Chunk(prontuarioPergunta.Resposta.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(444), FontFactory.GetFont(FontFactory.HELVETICA, 7, 0))), 15, _altura, 578, 20, 10, 3);
                        _ct.Go();

                        _altura -= 43;

                        _cb.Rectangle(12, _altura, 570, 40);
                        _cb.Stroke();
                    }


                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.Data)
                    {
                        // Dates get no box: the text sits 15 pt under the label, and the cursor
                        // stays on that line.
                        _altura -= 15;

                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                        _cb.SetTextMatrix(15, _altura);
                        _cb.ShowText(!string.IsNullOrWhiteSpace(prontuarioPergunta.Resposta) ? Convert.ToDateTime(prontuarioPergunta.Resposta).ToString("dd/MM/yyyy") : string.Empty);
                        _cb.EndText();
                    }

                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.Radio)
                    {
                        // With 7 options and the label at 763, row one is at y 748 with circles at
                        // x 17, 137, 257, 377 and 497. Option 5 moves to y 718 at x 17, and option
                        // 6 goes to x 137. Text starts 5 pt left of each circle's center, and the
                        // circle sits 12 pt below the text. The cursor drops 15 more after the
                        // loop.
                        _altura -= 15;

                        var opcoes = prontuarioPergunta.TipoRespostaProntuarioConfiguracaoArray;

                        _posicaoInicial = 17;

                        // Options are placed 120 pt apart starting at x=17, five per row. Every
                        // fifth option starts a new row 30 pt lower, so no option starts past
                        // x = 17 + 4*120 = 497.
                        for (int i = 0; i != opcoes.Length; i++)
                        {
                            if (i != 0 && i % 5 == 0)
                            {
                                _altura -= 30;
                                _posicaoInicial = 17;
                            }

                            if (i % 5 != 0)
                            {
                                _posicaoInicial += 120;
                            }

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                            _cb.SetTextMatrix(_posicaoInicial - 5, _altura);
                            _cb.ShowText(opcoes[i]);
                            _cb.EndText();

                            _cb.Circle(_posicaoInicial, _altura - 12, 4);
                            // The answer holds the chosen option's text, so only the option equal
                            // to it shows as checked, not one whose text sits inside it.
                            if (prontuarioPergunta.Resposta == opcoes[i])
                                _cb.Fill();
                            _cb.Stroke();
                        }

                        _altura -= 15;
                    }

                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck)
                    {
                        _altura -= 15;

                        // Multi-check items carry their own label and flag. They use the same
                        // five-per-row grid as Radio, and each circle is filled when its item's
                        // Resposta is true.
                        var listaMulticheck = prontuarioPergunta.TipoRespostaProntuarioConfiguracaoMultiCheck;

                        _posicaoInicial = 17;

                        for (var i = 0; i != listaMulticheck.Count; i++)
                        {
                            if (i != 0 && i % 5 == 0)
                            {
                                _altura -= 30;
                                _posicaoInicial = 17;
                            }

                            if (i % 5 != 0)
                            {
                                _posicaoInicial += 120;
                            }

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                            _cb.SetTextMatrix(_posicaoInicial - 5, _altura);
                            _cb.ShowText(listaMulticheck[i].Opcao);
                            _cb.EndText();

                            _cb.Circle(_posicaoInicial, _altura - 12, 4);

                            if (listaMulticheck.Count > 0 && listaMulticheck[i].Resposta)
                                _cb.Fill();

                            _cb.Stroke();
                        }

                        _altura -= 15;
                    }

                    // Numeric answers are printed and boxed exactly like short text.
                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.Numerico)
                    {
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                        _cb.SetTextMatrix(15, _altura - 13);
                        _cb.ShowText(prontuarioPergunta.Resposta.Truncate(112) ?? " ");
                        _cb.EndText();

                        _altura -= 17;

                        _cb.Rectangle(12, _altura, 570, 15);
                        _cb.Stroke();
                    }

                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.DropList)
                    {
                        // A drop list shows every choice in the Radio grid, not only the chosen
                        // one.
                        _altura -= 15;

                        string[] valores = prontuarioPergunta.TipoRespostaProntuarioConfiguracaoArray;

                        _posicaoInicial = 17;

                        for (var i = 0; i != valores.Length; i++)
                        {
                            if (i != 0 && i % 5 == 0)
                            {
                                _altura -= 30;
                                _posicaoInicial = 17;
                            }

                            if (i % 5 != 0)
                            {
                                _posicaoInicial += 120;
                            }

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                            _cb.SetTextMatrix(_posicaoInicial - 5, _altura);
                            _cb.ShowText(valores[i]);
                            _cb.EndText();

                            _cb.Circle(_posicaoInicial, _altura - 12, 4);

                            // The answer holds the chosen option's index as text, so an answer of
                            // "10" checks index 10 alone, not 0 and 1 too.
                            if (prontuarioPergunta.Resposta == i.ToString())
                                _cb.Fill();

                            _cb.Stroke();
                        }

                        _altura -= 15;
                    }

                    if (prontuarioPergunta.TipoRespostaProntuario == TipoRespostaProntuario.Booleano)
                    {
                        // The Sim and Não circles sit on the cursor line at x 15 and 80, with
                        // their labels 10 pt to the right and 3 pt lower. Only the literal "true"
                        // or "false" fills a circle.
                        _altura -= 15;

                        _posicaoInicial = 17;

                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                        _cb.SetTextMatrix(25, _altura - 3);
                        _cb.ShowText("Sim");
                        _cb.SetTextMatrix(90, _altura - 3);
                        _cb.ShowText("Não");
                        _cb.EndText();

                        _cb.Circle(15, _altura, 5);
                        if (prontuarioPergunta.Resposta == "true")
                            _cb.Fill();
                        _cb.Stroke();

                        _cb.Circle(80, _altura, 5);
                        if (prontuarioPergunta.Resposta == "false")
                            _cb.Fill();
                        _cb.Stroke();

                        _altura -= 15;
                    }
                }
            }
        }
    }
}
