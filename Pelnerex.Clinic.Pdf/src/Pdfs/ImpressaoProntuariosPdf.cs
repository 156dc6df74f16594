/*
 * Renders a list of medical-record sections into one PDF and returns its bytes. GerarPdf creates
 * the document, the writer and the drawing layers in thread-static fields, then calls Conteudo.
 * Conteudo draws every element at fixed coordinates through the shared _cb and _ct, and tracks the
 * current baseline in _altura as it moves down the page. Each section starts on its own page with
 * a heading and a framed name line. Each question follows as a bold label plus an answer layout
 * chosen by its response type. Conteudo needs GerarPdf to have opened _doc and set _cb and _ct
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Pdf.Util;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    /// <summary>
    /// Builds a portrait A4 medical-record PDF. All state is held in thread-static fields, so each
    /// calling thread builds its own document.
    /// </summary>
    internal class ImpressaoProntuariosPdf
    {
        [ThreadStatic] private static Document _doc;
        [ThreadStatic] private static MemoryStream _output;
        [ThreadStatic] private static PdfContentByte _cb;
        [ThreadStatic] private static ColumnText _ct;
        /// <summary>
        /// Page height the Altura setter resets to after it starts a new page.
        /// </summary>
        private const int AlturaMax = 570;
        /// <summary>
        /// Current baseline in points, measured up from the bottom of the page; drawing moves down
        /// the page by subtracting from it.
        /// </summary>
        [ThreadStatic] private static int _altura;
        /// <summary>
        /// X coordinate of the current option circle; it restarts at 17 for each row of options.
        /// </summary>
        [ThreadStatic] private static int _posicaoInicial;

        /// <summary>
        /// The setter stores the value, and at 20 or lower it starts a new page and reassigns
        /// AlturaMax. Setting 12, for example, leaves 570 on a fresh page, and the nested set
        /// returns at once because 570 &gt; 20.
        /// </summary>
        private static int Altura
        {
            get => _altura;
            set
            {
                _altura = value;
                if (_altura > 20)
                    return;

                _doc.NewPage();
                Altura = AlturaMax;
            }
        }
        
        public static byte[] GerarPdf(List<AtendimentoSecaoProntuario> prontuarios, Atendimento atendimento) 
        {
            try
            {
                // Margins are left 30, right 30, top 50 and bottom 30 points. Drawing on _cb uses
                // absolute coordinates, so these margins do not limit where it lands.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                var writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("Prontuários de - " + atendimento.Beneficiario.Nome.ToUpper());
                _doc.AddAuthor("Empresa Exemplo");
            
                // The document must be open before anything is drawn, because direct-content calls
                // write to its current page.
                _doc.Open();
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);
                
                Conteudo(prontuarios);
            
                // Close finishes the last page and the file structure in _output, so ToArray must
                // come after it to get a complete PDF.
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception ex)
            {
                // The exception is written to the console and rethrown with its original stack, so
                // the caller gets no bytes.
                Console.WriteLine(ex);
                throw;
            }
        }
        
        public static void Conteudo(List<AtendimentoSecaoProntuario> prontuarios)
        {
            var contador = 0;
            _altura = 815;

            foreach (var prt in prontuarios)
            {
                contador++;
                // The first section uses the page opened by Open, and each later section starts a
                // new page. A long section can still run onto several pages.
                if(contador > 1)
                    _doc.NewPage();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
                // Coordinates are in points from the bottom-left corner, so 815 sits near the top
                // of an 842-point-high A4 page.
                _cb.SetTextMatrix(215, 815);
                _cb.ShowText(prt.Descricao.ToUpper());
                _cb.EndText();
                
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                _cb.SetTextMatrix(20, 786);
                _cb.ShowText("NOME COMPLETO: " + prt.Atendimento.Beneficiario.Nome.Truncate(80));
                _cb.EndText();
                
                // Frame 570 wide and 20 high, from y 778 to 798, around the name line at 786.
                _cb.Rectangle(12, 778, 570, 20);
                _cb.Stroke();

                // Questions start below the name frame.
                _altura = 778;
                foreach (var per in prt.Perguntas)
                {
                    // The page-break check runs only before each question, so a question that
                    // starts at y 50 or above is drawn in full on the current page. A new page
                    // restarts at 815.
                    if (_altura < 50)
                    {
                        _doc.NewPage();
                        _altura = 815;
                    }

                    // Label baseline sits 15 below the previous bottom; for the first question,
                    // 778 becomes 763.
                    _altura -= 15;
                    
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
                    _cb.SetTextMatrix(12, _altura);
                    _cb.ShowText(per.Descricao);
                    _cb.EndText();

                    // Exactly one block below matches each response type; a type that matches none
                    // draws only the label. Texto example: label at 763, answer baseline at 750,
                    // _altura drops to 746, and the box spans 746 to 761 around the answer. The
                    // answer is cut to 112 characters, and a null result shows as a single space.
                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.Texto)
                    {
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                        _cb.SetTextMatrix(15, _altura - 13);
                        _cb.ShowText(per.Resposta.Truncate(112) ?? " ");
                        _cb.EndText();
                        
                        _altura -= 17;
                        _cb.Rectangle(12, _altura, 570, 15);
                        _cb.Stroke();
                    }

                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.TextArea)
                    {
                        // The answer wraps inside the 40-point box drawn under it.
                        _ct.SetSimpleColumn(new Phrase(new Chunk(per.Resposta ?? " ", FontFactory.GetFont("Helvetica", 7, Font.NORMAL))), 15, _altura - 43, 580, _altura - 3, 9, Element.ALIGN_LEFT);
                        // Go writes as many lines as fit in the column. With a leading of 9, four
                        // lines fit in the 40-point height, and text beyond that is not placed on
                        // the page.
                        _ct.Go();
                    
                        // The new _altura is the bottom of the 40-high box, which spans _altura-43
                        // to _altura-3.
                        _altura -= 43;
                        _cb.Rectangle(12, _altura, 570, 40);
                        _cb.Stroke();
                    }

                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.Date)
                    {
                        _altura -= 15;
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                        _cb.SetTextMatrix(15, _altura);
                        // A null answer shows nothing. Otherwise Convert.ToDateTime parses with
                        // the current culture, and unparsable text throws FormatException, which
                        // leaves GerarPdf through its catch. No box is drawn for dates.
                        _cb.ShowText(per.Resposta != null ? Convert.ToDateTime(per.Resposta).ToString("dd/MM/yyyy") : string.Empty);
                        _cb.EndText();
                    }

                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.RadioButton)
                    {
                        // Labels sit on this baseline and their circles 12 points below it. X runs
                        // 17, 137, 257, 377, 497, 617; at index 6 the row drops 30 and x restarts
                        // at 17. Only index 6 restarts the row, so indexes 7 and up keep adding
                        // 120.
                        _altura -= 15;
                        var arr = per.TipoRespostaProntuarioConfiguracaoArray;
                        _posicaoInicial = 17;
                        for (int i = 0; i != arr.Length; ++i)
                        {
                            if (i == 6)
                            {
                                _altura -= 30;
                                _posicaoInicial = 17;
                            }
                                
                            if (i != 0 && i != 6)
                                _posicaoInicial += 120;
                            
                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                            // Each label starts 5 points left of its circle's centre.
                            _cb.SetTextMatrix(_posicaoInicial - 5, _altura);
                            _cb.ShowText(arr[i]);
                            _cb.EndText();
                            
                            _cb.Circle(_posicaoInicial, _altura - 12, 4);
                            // The answer holds the chosen option's text, so only the option equal
                            // to it is filled, not one whose text appears inside it.
                            if (per.Resposta == arr[i]) _cb.Fill();
                            _cb.Stroke();
                        }

                        // Leaves room under the circles before the next question.
                        _altura -= 15;
                    }
                    
                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck)
                    {
                        // Same option grid as RadioButton, but each option carries its own
                        // Resposta flag, so any number of circles can be filled.
                        _altura -= 15;
                        var lst = per.TipoRespostaProntuarioConfiguracaoMultiCheck;
                        _posicaoInicial = 17;
                        for (var i = 0; i != lst.Count; ++i)
                        {
                            if (i == 6)
                            {
                                _altura -= 30;
                                _posicaoInicial = 17;
                            }

                            if (i != 0 && i != 6)
                                _posicaoInicial += 120;

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                            _cb.SetTextMatrix(_posicaoInicial - 5, _altura);
                            _cb.ShowText(lst[i].Opcao);
                            _cb.EndText();

                            _cb.Circle(_posicaoInicial, _altura - 12, 4);
                            if (lst.Count > 0 && lst[i].Resposta) _cb.Fill();
                            _cb.Stroke();
                        }

                        _altura -= 15;
                    }
                    
                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.Integer)
                    {
                        // Same one-line boxed layout as Texto: answer cut to 112 characters, with
                        // a space when null.
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                        _cb.SetTextMatrix(15, _altura - 13);
                        _cb.ShowText(per.Resposta.Truncate(112) ?? " ");
                        _cb.EndText();
                        
                        _altura -= 17;
                        _cb.Rectangle(12, _altura, 570, 15);
                        _cb.Stroke();
                    }
                    
                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.Select)
                    {
                        // Same option grid as RadioButton, built from the configuration array.
                        _altura -= 15;
                        var arr = per.TipoRespostaProntuarioConfiguracaoArray;
                        _posicaoInicial = 17;
                        for (var i = 0; i != arr.Length; ++i)
                        {
                            if (i == 6)
                            {
                                _altura -= 30;
                                _posicaoInicial = 17;
                            }

                            if (i != 0 && i != 6)
                                _posicaoInicial += 120;

                            _cb.BeginText();
                            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                            _cb.SetTextMatrix(_posicaoInicial - 5, _altura);
                            _cb.ShowText(arr[i]);
                            _cb.EndText();

                            _cb.Circle(_posicaoInicial, _altura - 12, 4);
                            // Select answers hold the chosen option's index, not its text, so a
                            // stored "12" fills option 12 alone, not 1 and 2 as well.
                            if (per.Resposta == i.ToString()) _cb.Fill();
                            _cb.Stroke();
                        }

                        _altura -= 15;
                    }

                    if (per.TipoRespostaProntuario == TipoRespostaProntuario.ToggleButton)
                    {
                        // Two fixed circles of radius 5: "Sim" at x 15 and "Não" at x 80, with
                        // their labels 10 points to the right. Only the exact strings "true" or
                        // "false" fill a circle, so any other value, null included, leaves both
                        // empty.
                        _altura -= 15;
                        _posicaoInicial = 17;
                            
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                        _cb.SetTextMatrix(25, _altura - 3);
                        _cb.ShowText("Sim");
                        _cb.SetTextMatrix(90, _altura - 3);
                        _cb.ShowText("Não");
                        _cb.EndText();

                        _cb.Circle(15, _altura, 5);
                        if (per.Resposta == "true") _cb.Fill();
                        _cb.Stroke();
                        
                        _cb.Circle(80, _altura, 5);
                        if (per.Resposta == "false") _cb.Fill();
                        _cb.Stroke();

                        // Moves below the toggle pair before the next question.
                        _altura -= 15;
                    }
                }
            }
        }
    }
}
