/*
 * Renders a multi-section admission-request form as a portrait PDF and, when any procedure has a
 * non-null TipoDespesa, a landscape expense form, then merges both into one byte array. GerarPdf
 * sets up each part by assigning fresh document, writer and content fields, then calls a header, a
 * body and a footer method in that order. All drawing uses absolute coordinates on the direct
 * content. Pages break after 16 procedures or 38 expenses, redrawing the footer and header. The
 * landscape layout moves a shared cursor through NovaLinha, NovoCampo and NovoHeader, so calls on
 * one instance must not overlap.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    public class SolicitacaoInternacaoPdf
    {
        /// <summary>
        /// The current document, stream and writer. GerarPdf replaces all three for each part of
        /// the output, and the drawing methods reach the page only through these fields. A header,
        /// body or footer call therefore belongs to whichever part was set up last.
        /// </summary>
        private Document _doc;
        private MemoryStream _output;
        private PdfWriter _writer;

        /// <summary>
        /// Direct content of the current writer, in points measured from the bottom-left corner of
        /// the page. _ct is bound to this same content, so wrapped text columns and vector drawing
        /// land on the same page.
        /// </summary>
        private PdfContentByte _cb;
        private ColumnText _ct;

        /// <summary>
        /// Re-reads each finished part only to count its pages.
        /// </summary>
        private PdfReader _pdfReader;

        //Geral
        private int _posY;
        /// <summary>
        /// Baseline of the current row in the landscape layout. Zero is a sentinel that makes
        /// NovaLinha start at the top row, 512. CabecalhoGuiaDespesa leaves it at 462, the baseline
        /// of the column labels, where DespesasGuiaDespesa starts its rows.
        /// </summary>
        private int _posYInicioAtual;
        /// <summary>
        /// Right edge of the last box drawn by NovoCampo. Zero means the next box starts at the
        /// left edge, x 10. NovaLinha and NovoHeader reset it to zero.
        /// </summary>
        private int _posXFimObjectoAnterior;
        /// <summary>
        /// Sum of the page counts read back from the portrait part and, when present, the expense
        /// part.
        /// </summary>
        private int _totalPagina;
        private int _paginaAtual;
        /// <summary>
        /// Returns true and the merged PDF on success. Returns false on any exception. The portrait
        /// guide is always produced. The expense guide is added only when at least one procedure
        /// has a non-null TipoDespesa. Procedures are split between the two parts by that same
        /// test, so each procedure appears in exactly one of them.
        /// </summary>
        public bool GerarPdf(GuiaInternacao guiaInternacao, List<JustificativaProcedimento> justificativas, out byte[] pdfByteArray)
        {
            // Set before anything can throw, so a false return always comes with a zero-length
            // array rather than partial output.
            pdfByteArray = new byte[0];

            var guiasInternacao = new List<byte[]>();

            try
            {
                // A4 portrait is 595 by 842 points. The margins affect only flowed content. The
                // logo and every box and text below are placed at absolute positions.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);

                _output = new MemoryStream();

                _writer = PdfWriter.GetInstance(_doc, _output);

                // The document must be open before anything is drawn. Closing it at the end of the
                // part is what completes the PDF bytes in _output.
                _doc.Open();

                _cb = _writer.DirectContent;
                _cb.SetLineWidth(0.5f);

                // A new ColumnText is needed because the content byte changes for each part.
                // Reusing the old one would draw onto the previous writer.
                _ct = new ColumnText(_cb);

                // The order matters. The header draws the fixed layout and sets _posY to 362. The
                // procedure rows consume _posY and may start new pages with their own footer and
                // header. The final footer call closes the last page.
                CabecalhoGuiaInternacao(guiaInternacao);

                ProcedimentosGuiaInternacao(guiaInternacao, justificativas);

                RodapeGuiaInternacao(guiaInternacao, justificativas);

                _doc.Close();

                // ToArray is read only after Close, when the PDF is complete. The result goes
                // through the GerarPaginacao extension with false for this portrait part, while
                // the landscape part below uses true.
                guiasInternacao.Add(_output.ToArray().GerarPaginacao(false));

                // The raw bytes from _output are counted here, not the value returned by
                // GerarPaginacao.
                _pdfReader = new PdfReader(_output.ToArray());

                _totalPagina = _totalPagina + _pdfReader.NumberOfPages;

                //Despesas
                if (guiaInternacao.Procedimentos.Count(x => x.TipoDespesa != null) > 0)
                {
                    // Rotated A4 is 842 wide by 595 high. The landscape coordinates, which reach x
                    // 830 and y 578, assume that size.
                    _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);

                    _output = new MemoryStream();

                    _writer = PdfWriter.GetInstance(_doc, _output);

                    _doc.Open();

                    _cb = _writer.DirectContent;
                    _cb.SetLineWidth(0.5f);

                    _ct = new ColumnText(_cb);

                    // Same order as the portrait part: the header leaves _posYInicioAtual at 462,
                    // DespesasGuiaDespesa writes its rows from there, and the closing footer
                    // completes the last page.
                    CabecalhoGuiaDespesa(guiaInternacao);

                    DespesasGuiaDespesa(guiaInternacao);

                    RodapeGuiaDespesa();

                    _doc.Close();

                    guiasInternacao.Add(_output.ToArray().GerarPaginacao(true));

                    _pdfReader = new PdfReader(_output.ToArray());

                    _totalPagina = _totalPagina + _pdfReader.NumberOfPages;
                }

                //Merge dos PDF's
                using (var mergeMemoryStream = new MemoryStream())
                {
                    // The new Document here is only a container for PdfCopy. Each imported page is
                    // copied from its source reader, so portrait and landscape pages are both kept
                    // in the merged file.
                    using (var document = new Document())
                    {
                        using (var pdfCopy = new PdfCopy(document, mergeMemoryStream))
                        {
                            document.Open();

                            // The list holds the portrait part first and the expense part second
                            // when it exists. Pages are appended in that order.
                            foreach (byte[] b in guiasInternacao)
                            {
                                using (var reader = new PdfReader(b))
                                {
                                    // PDF page numbers start at 1. The pre-increment in ++j makes
                                    // the loop request pages 1 through n. For n = 3 it asks for 1,
                                    // 2 and 3 and then stops when j reaches 3.
                                    var n = reader.NumberOfPages;

                                    var j = 0;
                                    while (j < n)
                                    {
                                        pdfCopy.AddPage(pdfCopy.GetImportedPage(reader, ++j));
                                    }
                                }
                            }
                        }
                    }

                    // Read after the using blocks have disposed PdfCopy and the document, which is
                    // what writes the finished merged file into the stream.
                    pdfByteArray = mergeMemoryStream.ToArray();
                }

                return true;
            }
            catch (Exception)
            {
                // Any failure gives false and leaves pdfByteArray as the empty array. Causes
                // include a null along one of the navigation chains, a failed cast of
                // ProfissionalSolicitante, unreadable logo bytes or an invalid part. The partial
                // output is discarded.
                return false;
            }
        }

        /// <summary>
        /// Draws every fixed element of one portrait page above the footer: logo, title, fields 1
        /// to 33, section bars and the empty procedure table. It runs once for the first page and
        /// again after each page break. It ends by setting _posY to 362, the starting point that
        /// ProcedimentosGuiaInternacao decrements for each row.
        /// </summary>
        private void CabecalhoGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            // The logo is drawn only when the image bytes are present and non-empty. A null or
            // zero-length array skips it.
            if (guiaInternacao.BeneficiarioConvenio.Convenio.Imagem != null && guiaInternacao.BeneficiarioConvenio.Convenio.Imagem.Length > 0)
            {
                var imagem = Image.GetInstance(guiaInternacao.BeneficiarioConvenio.Convenio.Imagem);
                imagem.ScalePercent(25f);
                // The absolute position is the image's lower-left corner, so the logo sits at the
                // top-left of the page whatever the margins are.
                imagem.SetAbsolutePosition(30, 790);
                _doc.Add(imagem);
            }

            _cb.SetColorFill(BaseColor.Black);
            _cb.SetLineWidth(0.5f);

            // The column spans x 20 to 570 between y 50 and 830. The title starts at the top with
            // 15-point leading and is centred, so its two lines fall near the top edge.
            _ct.SetSimpleColumn(new Phrase(new Chunk("GUIA DE SOLICITAÇÃO" + Environment.NewLine + "DE INTERNAÇÃO", FontFactory.GetFont("Helvetica-Bold", 15, 0))), 20, 830, 570, 50, 15, Element.ALIGN_CENTER);
            _ct.Go();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(400, 810);
            _cb.ShowText("2 - Nº Guia no Prestador");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 14);
            _cb.SetTextMatrix(485, 807);
            _cb.ShowText(guiaInternacao.NumeroGuiaPrestador ?? string.Empty);
            _cb.EndText();

            #region 1 - Registro ANS - 3 - Número da Guia Atribuído pela Operadora

            // Each field box is drawn the same way: MoveTo and three LineTo calls trace the
            // corners, and ClosePathStroke closes and outlines it. This box covers x 30 to 120 and
            // y 755 to 780. Its 7-point bold label sits near the top, and the 9-point value sits 5
            // points above the bottom.
            _cb.MoveTo(30, 755);
            _cb.LineTo(120, 755);
            _cb.LineTo(120, 780);
            _cb.LineTo(30, 780);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 773);
            _cb.ShowText("1 - Registro ANS");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 760);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns ?? string.Empty);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(130, 755);
            _cb.LineTo(350, 755);
            _cb.LineTo(350, 780);
            _cb.LineTo(130, 780);
            _cb.ClosePathStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(135, 773);
            _cb.ShowText("3 - Número da Guia Atribuído pela Operadora");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(140, 760);
            _cb.ShowText(guiaInternacao.NumeroGuiaOperadora ?? string.Empty);
            _cb.EndText();

            #endregion

            #region 4 - Data da Autorização - 5 - Senha - 6 - Data da Validade da Senha

            _cb.MoveTo(30, 725);
            _cb.LineTo(170, 725);
            _cb.LineTo(170, 750);
            _cb.LineTo(30, 750);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 743);
            _cb.ShowText("4 - Data da Autorização");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 730);
            // DataAutorizacao is nullable. A value is written as a short date in the current
            // culture, and null prints nothing.
            _cb.ShowText(guiaInternacao.DataAutorizacao?.ToString("d") ?? "");
            _cb.EndText();

            _cb.MoveTo(350, 725);
            _cb.LineTo(180, 725);
            _cb.LineTo(180, 750);
            _cb.LineTo(350, 750);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(185, 743);
            _cb.ShowText("5 - Senha");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(190, 730);
            _cb.ShowText(guiaInternacao.NumeroGuiaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(530, 725);
            _cb.LineTo(360, 725);
            _cb.LineTo(360, 750);
            _cb.LineTo(530, 750);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(365, 743);
            _cb.ShowText("6 - Data de Validade da Senha");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(370, 730);
            _cb.ShowText(guiaInternacao.DataValidade?.ToString("d") ?? string.Empty);
            _cb.EndText();

            #endregion

            #region Dados do Beneficiário

            _cb.SetColorFill(BaseColor.LightGray);
            // A section bar is a 10-point-high strip filled light gray, with no outline because
            // Fill does not stroke. The fill colour is set back to black afterwards because text
            // glyphs are painted with the fill colour.
            _cb.MoveTo(30, 710);
            _cb.LineTo(570, 710);
            _cb.LineTo(570, 720);
            _cb.LineTo(30, 720);
            _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 713);
            _cb.ShowText("Dados do Beneficiário");
            _cb.EndText();

            #endregion

            #region 7 - Número da Carteira - 8 - Validade da Carteira - Atendimento a RN

            _cb.MoveTo(30, 680);
            _cb.LineTo(280, 680);
            _cb.LineTo(280, 705);
            _cb.LineTo(30, 705);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 698);
            _cb.ShowText("7 - Número da Carteira");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 685);
            _cb.ShowText(guiaInternacao.BeneficiarioConvenio.NumeroCartao ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(430, 680);
            _cb.LineTo(290, 680);
            _cb.LineTo(290, 705);
            _cb.LineTo(430, 705);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(295, 698);
            _cb.ShowText("8 - Validade da Carteira");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(300, 685);
            // A null ValidadeCartao prints an empty field instead of throwing.
            _cb.ShowText(guiaInternacao.BeneficiarioConvenio.ValidadeCartao?.ToString("d") ?? "");
            _cb.EndText();

            _cb.MoveTo(570, 680);
            _cb.LineTo(440, 680);
            _cb.LineTo(440, 705);
            _cb.LineTo(570, 705);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(445, 698);
            _cb.ShowText("9 - Atendimento a RN (Sim ou Não)");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(450, 685);
            // The boolean is written as the words Sim or Não rather than true or false.
            _cb.ShowText(guiaInternacao.AtendimentoRn ? "Sim" : "Não");
            _cb.EndText();

            #endregion

            #region 10 - Nome - 11 - Cartão Nacional de Saúde

            _cb.MoveTo(30, 650);
            _cb.LineTo(430, 650);
            _cb.LineTo(430, 675);
            _cb.LineTo(30, 675);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 668);
            _cb.ShowText("10 - Nome");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 655);
            _cb.ShowText(guiaInternacao.BeneficiarioConvenio.Beneficiario.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(570, 650);
            _cb.LineTo(440, 650);
            _cb.LineTo(440, 675);
            _cb.LineTo(570, 675);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(445, 668);
            _cb.ShowText("11 - Cartão Nacional de Saúde");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(450, 655);
            _cb.ShowText(guiaInternacao.BeneficiarioConvenio.Beneficiario.NumeroCns ?? string.Empty);
            _cb.EndText();

            #endregion

            #region Dados do Contratado Solicitante

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 635);
            _cb.LineTo(570, 635);
            _cb.LineTo(570, 645);
            _cb.LineTo(30, 645);
            _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 638);
            _cb.ShowText("Dados do Contratado Solicitante");
            _cb.EndText();

            #endregion

            #region 12 - Código na Operadora - 13 - Nome do Contratado Solicitante

            _cb.MoveTo(30, 605);
            _cb.LineTo(230, 605);
            _cb.LineTo(230, 630);
            _cb.LineTo(30, 630);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 623);
            _cb.ShowText("12 - Código na Operadora");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 610);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(240, 605);
            _cb.LineTo(570, 605);
            _cb.LineTo(570, 630);
            _cb.LineTo(240, 630);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(245, 623);
            _cb.ShowText("13 - Nome do Contratado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(250, 610);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome ?? string.Empty);
            _cb.EndText();

            #endregion

            #region 14 - Nome do Profissional Solicitante - 5 - Conselho Prof. - 16 - Nº Conselho - 17 - UF - 18 - Código CBO

            _cb.MoveTo(30, 575);
            _cb.LineTo(230, 575);
            _cb.LineTo(230, 600);
            _cb.LineTo(30, 600);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 593);
            _cb.ShowText("14 - Nome do Profissional Solicitante");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 580);
            // The cast requires ProfissionalSolicitante to be a UsuarioMed. Any other type throws
            // InvalidCastException, which GerarPdf turns into a false return.
            _cb.ShowText(((UsuarioMed)guiaInternacao.ProfissionalSolicitante).Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(240, 575);
            _cb.LineTo(320, 575);
            _cb.LineTo(320, 600);
            _cb.LineTo(240, 600);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(245, 593);
            _cb.ShowText("15 - Conselho Prof.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(250, 580);
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional.Sigla ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(410, 575);
            _cb.LineTo(330, 575);
            _cb.LineTo(330, 600);
            _cb.LineTo(410, 600);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(335, 593);
            _cb.ShowText("16 - Nº Conselho");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(340, 580);
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(420, 575);
            _cb.LineTo(480, 575);
            _cb.LineTo(480, 600);
            _cb.LineTo(420, 600);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(425, 593);
            _cb.ShowText("17 - UF");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(430, 580);
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.UfConselho.Sigla ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(490, 575);
            _cb.LineTo(570, 575);
            _cb.LineTo(570, 600);
            _cb.LineTo(490, 600);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(495, 593);
            _cb.ShowText("18 - Código CBO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(500, 580);
            // Codigo is converted with no null fallback. A null CboProfissionalSolicitante throws
            // here and ends generation with false.
            _cb.ShowText(guiaInternacao.CboProfissionalSolicitante.Codigo.ToString());
            _cb.EndText();

            #endregion

            #region Dados do Hospital / Local Solicitado / Dados da Internação

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 560);
            _cb.LineTo(570, 560);
            _cb.LineTo(570, 570);
            _cb.LineTo(30, 570);
            _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 563);
            _cb.ShowText("Dados do Hospital / Local Solicitado / Dados da Internação");
            _cb.EndText();

            #endregion

            #region 19 - Código na Operadora / CNPJ - 20 - Nome do Hospital / Local Solicitado - 21 - Data Sugerida para Internação

            _cb.MoveTo(30, 530);
            _cb.LineTo(180, 530);
            _cb.LineTo(180, 555);
            _cb.LineTo(30, 555);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 548);
            _cb.ShowText("19 - Código na Operadora / CNPJ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 535);
            // When AtendimentoClinica is set, both hospital fields print empty and
            // HospitalConvenioSolicitado is not read. Because ?? binds tighter than ?:, the
            // empty-string fallback applies only to the hospital code itself.
            _cb.ShowText(guiaInternacao.AtendimentoClinica != null ? string.Empty : guiaInternacao.HospitalConvenioSolicitado.CodigoNaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(190, 530);
            _cb.LineTo(440, 530);
            _cb.LineTo(440, 555);
            _cb.LineTo(190, 555);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(195, 548);
            _cb.ShowText("20 - Nome do Hospital / Local Solicitado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(200, 535);
            _cb.ShowText(guiaInternacao.AtendimentoClinica != null ? string.Empty : guiaInternacao.HospitalConvenioSolicitado.Contratado.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(450, 530);
            _cb.LineTo(570, 530);
            _cb.LineTo(570, 555);
            _cb.LineTo(450, 555);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(455, 548);
            _cb.ShowText("21 - Data sugerida internação");
            _cb.EndText();

            #endregion

            #region 22 - Característica Atendimento - 23 - Tipo Internação - 24 - Regime Internação - 25 - Qtde. Diárias Solic. - 26 - Previsão OPME - 27 - Previsão Quimio.

            _cb.MoveTo(30, 500);
            _cb.LineTo(110, 500);
            _cb.LineTo(110, 525);
            _cb.LineTo(30, 525);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 518);
            _cb.ShowText("22 - Caráter Atend.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(32, 505);
            // The enum is shown through GetDescription. This field uses 8 points and starts at x
            // 32, slightly left of the usual 9-point values, to fit the 80-point box.
            _cb.ShowText(guiaInternacao.CaraterAtendimento.GetDescription());
            _cb.EndText();

            _cb.MoveTo(120, 500);
            _cb.LineTo(200, 500);
            _cb.LineTo(200, 525);
            _cb.LineTo(120, 525);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(125, 518);
            _cb.ShowText("23 - Tipo Internação");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(130, 505);
            _cb.ShowText(guiaInternacao.TipoInternacao.GetDescription());
            _cb.EndText();

            _cb.MoveTo(210, 500);
            _cb.LineTo(295, 500);
            _cb.LineTo(295, 525);
            _cb.LineTo(210, 525);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(215, 518);
            _cb.ShowText("24 - Regime Internação");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(220, 505);
            _cb.ShowText(guiaInternacao.RegimeInternacao.GetDescription());
            _cb.EndText();

            _cb.MoveTo(305, 500);
            _cb.LineTo(390, 500);
            _cb.LineTo(390, 525);
            _cb.LineTo(305, 525);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(310, 518);
            _cb.ShowText("25 - Qtde. Diárias Solic.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(315, 505);
            _cb.ShowText(guiaInternacao.QuantidadeDiariaSolicitada.ToString());
            _cb.EndText();

            _cb.MoveTo(400, 500);
            _cb.LineTo(480, 500);
            _cb.LineTo(480, 525);
            _cb.LineTo(400, 525);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(405, 518);
            _cb.ShowText("26 – Previsão OPME");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(410, 505);
            // Fields 26 and 27 always print Não. Nothing in the guide is read for them.
            _cb.ShowText("Não");
            _cb.EndText();

            _cb.MoveTo(490, 500);
            _cb.LineTo(570, 500);
            _cb.LineTo(570, 525);
            _cb.LineTo(490, 525);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(495, 518);
            _cb.ShowText("27 – Previsão Quimio.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(500, 505);
            _cb.ShowText("Não");
            _cb.EndText();

            #endregion

            #region 28 - Indicação Clínica

            // ClosePathFillStroke paints the interior white and outlines it. The order matters:
            // the box is drawn first, so the label and clinical text added next stay on top.
            _cb.SetColorFill(BaseColor.White);
            _cb.MoveTo(30, 420);
            _cb.LineTo(570, 420);
            _cb.LineTo(570, 495);
            _cb.LineTo(30, 495);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 488);
            _cb.ShowText("28 - Indicação Clínica");
            _cb.EndText();

            // The column runs from x 40 to 570, with the text starting at y 490 and 15-point
            // leading, justified. Its lower bound is y 50, so the column itself does not stop long
            // text at the box edge at 420.
            _ct.SetSimpleColumn(new Phrase(new Chunk(guiaInternacao.IndicacaoClinica.RemoveQuebraDeLinhaOuEspaco(" "), FontFactory.GetFont("Helvetica", 9, 0))), 40, 490, 570, 50, 15, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            #endregion

            #region 29 - CID 10 Principal - 30 - CID 10 (2) - 31 - CID 10 (3) - 32 - CID 10 (4) - 33 - Indicação de Acidente

            _cb.SetColorFill(BaseColor.LightGray);
            // Rectangle plus ClosePathFillStroke draws gray-filled, outlined boxes 85 by 25. The
            // four CID boxes step 95 points apart, at x 30, 125, 220 and 315.
            _cb.Rectangle(30, 390, 85, 25);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 408);
            _cb.ShowText("29 - CID 10 Principal");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 395);
            // Only the principal CID prints a value. A null CidPrincipal leaves it blank, and
            // boxes 30 to 32 carry labels only.
            _cb.ShowText(guiaInternacao.CidPrincipal == null ? string.Empty : guiaInternacao.CidPrincipal.Codigo);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(125, 390, 85, 25);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(130, 408);
            _cb.ShowText("30 - CID 10 (2)");
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(220, 390, 85, 25);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(225, 408);
            _cb.ShowText("31 - CID 10 (3)");
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(315, 390, 85, 25);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(320, 408);
            _cb.ShowText("32 - CID 10 (4)");
            _cb.EndText();

            _cb.MoveTo(410, 390);
            _cb.LineTo(570, 390);
            _cb.LineTo(570, 415);
            _cb.LineTo(410, 415);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(415, 408);
            _cb.ShowText("33 - Indicação de Acidente");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(420, 395);
            _cb.ShowText(guiaInternacao.IndicacaoAcidente.GetDescription());
            _cb.EndText();

            #endregion

            #region Procedimentos ou Itens Assitenciais Solicitados

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 375);
            _cb.LineTo(570, 375);
            _cb.LineTo(570, 385);
            _cb.LineTo(30, 385);
            _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 378);
            _cb.ShowText("Procedimentos ou Itens Assistenciais Solicitados");
            _cb.EndText();

            #endregion

            #region 34 - Tabela - 35 - Código do Procedimento - Descrição do Procedimento - 37 - Qtde. Solic. - 38 - Qtde Autorizada

            // The white table area covers x 30 to 570 and y 195 to 370. The fixed 16 rows below
            // fit inside it.
            _cb.SetColorFill(BaseColor.White);
            _cb.MoveTo(30, 195);
            _cb.LineTo(570, 195);
            _cb.LineTo(570, 370);
            _cb.LineTo(30, 370);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            // Column headers are 5 points high at y 363. Their x positions match the segment
            // starts of the guide lines below and the text positions used for each row.
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(40, 363);
            _cb.ShowText("34 - Tabela");
            _cb.SetTextMatrix(80, 363);
            _cb.ShowText("35 - Cód. do Procedimento");
            _cb.SetTextMatrix(150, 363);
            _cb.ShowText("36 - Descrição");
            _cb.SetTextMatrix(470, 363);
            _cb.ShowText("37 - Qtde. Solic.");
            _cb.SetTextMatrix(520, 363);
            _cb.ShowText("38 - Qtde. Aut.");
            _cb.EndText();

            // The guide lines start from 360 and move down before each one is drawn, so the first
            // line falls at 350.
            _posY = 360;

            //Linhas vazias
            for (var i = 0; i < 16; i++)
            {
                // Sixteen rows give lines at 350, 340, down to 200. Each row is split into five
                // segments, one per column, leaving 10-point gaps between columns.
                _posY = _posY - 10;

                // Gray is used only for these guide lines.
                _cb.SetColorStroke(BaseColor.Gray);

                _cb.MoveTo(40, _posY);
                _cb.LineTo(70, _posY);
                _cb.ClosePathStroke();

                _cb.MoveTo(80, _posY);
                _cb.LineTo(140, _posY);
                _cb.ClosePathStroke();

                _cb.MoveTo(150, _posY);
                _cb.LineTo(460, _posY);
                _cb.ClosePathStroke();

                _cb.MoveTo(470, _posY);
                _cb.LineTo(510, _posY);
                _cb.ClosePathStroke();

                _cb.MoveTo(520, _posY);
                _cb.LineTo(560, _posY);
                _cb.ClosePathStroke();
            }

            // Stroke colour goes back to black for the boxes drawn later. _posY is set to 362 so
            // the first procedure baseline is 352, two points above the line at 350, and the
            // sixteenth is 202, above the line at 200.
            _cb.SetColorStroke(BaseColor.Black);
            _posY = 362;

            #endregion
        }

        /// <summary>
        /// Writes one text row per procedure with a null TipoDespesa, continuing from the _posY
        /// left by the header. After every 16 rows it closes the page with the footer, opens a new
        /// page and redraws the header. The footer of the final page is drawn by GerarPdf, not
        /// here.
        /// </summary>
        private void ProcedimentosGuiaInternacao(GuiaInternacao guiaInternacao, List<JustificativaProcedimento> justificativas)
        {
            // The query is deferred and runs when the loop enumerates it. Procedures with any
            // TipoDespesa are left for the expense guide.
            var procedimentosOperadora = guiaInternacao.Procedimentos.Where(x => x.TipoDespesa == null);
            var numero = 0;
            foreach (var procedimento in procedimentosOperadora)
            {
                //Quebra de Pagina
                numero++;
                // Rows 1 to 16 fill a page. The 17th item triggers the footer, NewPage and the
                // header, which resets _posY to 362, and is numbered 1 on the new page. Forty
                // procedures therefore land as 16, 16 and 8 rows across three pages. No procedures
                // leaves the empty table with just one footer.
                if (numero >= 17)
                {
                    RodapeGuiaInternacao(guiaInternacao, justificativas);

                    _doc.NewPage();

                    CabecalhoGuiaInternacao(guiaInternacao);

                    numero = 1;
                }

                // Each row moves 10 points down, matching the spacing of the guide lines.
                _posY = _posY - 10;

                _cb.BeginText();
                _cb.SetColorStroke(BaseColor.Black);

                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 5);
                _cb.SetTextMatrix(35, _posY);
                // The number shown restarts at 1 on each page because it is the same counter that
                // drives the page break.
                _cb.ShowText(numero.ToString() + " -");

                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                _cb.SetTextMatrix(45, _posY);
                // The table code and procedure code come from the nested Procedimento. A null
                // there throws, and GerarPdf returns false.
                _cb.ShowText(procedimento.Procedimento.TabelaProcedimento.Codigo.ToString());

                _cb.SetTextMatrix(85, _posY);
                _cb.ShowText(procedimento.Procedimento.Codigo);

                _cb.SetTextMatrix(155, _posY);
                // The description is written as given, with no truncation, starting at x 155
                // inside the 150 to 460 column.
                _cb.ShowText(procedimento.Procedimento.Descricao);

                _cb.SetTextMatrix(475, _posY);
                // Quantities are formatted with the current culture, so decimal separators follow
                // the server's regional settings.
                _cb.ShowText(procedimento.QuantidadeSolicitada.ToString(CultureInfo.CurrentCulture));

                _cb.SetTextMatrix(525, _posY);
                _cb.ShowText(procedimento.QuantidadeAutorizada.ToString(CultureInfo.CurrentCulture));

                _cb.EndText();
            }
        }

        /// <summary>
        /// Draws the authorization block (39 to 44), the observation box (45) and the signature row
        /// (46 to 49) in y 35 to 190, below the procedure table. It reads only the guide and the
        /// justification list, so every page gets the same footer. It is called before each page
        /// break and once by GerarPdf for the last page.
        /// </summary>
        private void RodapeGuiaInternacao(GuiaInternacao guiaInternacao, List<JustificativaProcedimento> justificativas)
        {
            #region Dados da Autorização

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 180);
            _cb.LineTo(570, 180);
            _cb.LineTo(570, 190);
            _cb.LineTo(30, 190);
            _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 183);
            _cb.ShowText("Dados da Autorização");
            _cb.EndText();

            #endregion

            #region 39 - Data Provável da Admissão Hospitalar - 40 - Qtde. Diárias Autorizadas - 41 - Tipo da Acomodação Autorizada

            _cb.MoveTo(30, 150);
            _cb.LineTo(180, 150);
            _cb.LineTo(180, 175);
            _cb.LineTo(30, 175);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 168);
            _cb.ShowText("39 - Data Provável da Admissão Hospitalar");
            _cb.EndText();

            _cb.MoveTo(190, 150);
            _cb.LineTo(320, 150);
            _cb.LineTo(320, 175);
            _cb.LineTo(190, 175);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(195, 168);
            _cb.ShowText("40 - Qtde. Diárias Autorizadas");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(200, 155);
            // The authorized daily count is printed with its default ToString, with no culture
            // argument.
            _cb.ShowText(guiaInternacao.QuantidadeDiariaAutorizada.ToString());
            _cb.EndText();

            _cb.MoveTo(330, 150);
            _cb.LineTo(460, 150);
            _cb.LineTo(460, 175);
            _cb.LineTo(330, 175);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(335, 168);
            _cb.ShowText("41 - Tipo da Acomodação Autorizada");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(340, 155);
            _cb.ShowText(guiaInternacao.TipoAcomodacaoAutorizada.GetDescription());
            _cb.EndText();

            #endregion

            #region 42 - Código na Operadora / CNPJ Autorizado - 43 - Nome do Hospital / Local Autorizado - 44 - Código CNES

            _cb.MoveTo(30, 120);
            _cb.LineTo(180, 120);
            _cb.LineTo(180, 145);
            _cb.LineTo(30, 145);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 138);
            _cb.ShowText("42 - Cód. na Operadora  / CNPJ autorizado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 125);
            // Fields 42 to 44 take their values from ContratadoConvenioSolicitante, the same
            // source as fields 12 and 13.
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(190, 120);
            _cb.LineTo(460, 120);
            _cb.LineTo(460, 145);
            _cb.LineTo(190, 145);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(195, 138);
            _cb.ShowText("43 - Nome do Hospital / Local Autorizado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(200, 125);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(470, 120);
            _cb.LineTo(570, 120);
            _cb.LineTo(570, 145);
            _cb.LineTo(470, 145);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(475, 138);
            _cb.ShowText("44 - Código CNES");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(480, 125);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.Contratado.Cnes ?? string.Empty);
            _cb.EndText();

            #endregion

            #region 45 - Observação / Justificativa

            _cb.SetColorFill(BaseColor.White);
            // The white-filled box covers x 30 to 570 and y 65 to 115. The observation text column
            // below is sized to sit inside it.
            _cb.Rectangle(30, 65, 540, 50);
            _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);

            // Each justification is appended as code, space-dash-space, full text and a period,
            // with no other separator. Entries with codes C1 and C2 and texts T1 and T2 give "C1 -
            // T1.C2 - T2.". An empty list leaves only the label.
            var justificativaTexto = string.Empty;
            foreach (var jp in justificativas)
            {
                justificativaTexto =
                    $"{justificativaTexto}{jp.ProcedimentoSolicitadoInternacao.Procedimento.Codigo} - {jp.ReturnJustificativaCompleta()}.";
            }

            var p = new Phrase();
            var c1 = new Chunk("45 – Observação / Justificativa ", FontFactory.GetFont("Helvetica-Bold", 7));
            // The whole justification text is lowercased with the current culture's casing rules.
            // The bold label in c1 keeps its case.
            var c2 = new Chunk(justificativaTexto.ToLower(), FontFactory.GetFont("Helvetica", 8, 0));
            p.Add(c1);
            p.Add(c2);

            // Label and text share one Phrase, so the text continues on the same line as the
            // label. The column runs from x 35 to 565, from y 116 down to 60, with 10-point
            // leading.
            _ct.SetSimpleColumn(p, 35, 116, 565, 60, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            #endregion

            #region 46 - Data da Solicitação - 47 - Ass. Profissional Solicitante - 48 - Ass. Beneficiário / Responsável - 49 - Ass. Responsável Autorização

            _cb.MoveTo(30, 35);
            _cb.LineTo(150, 35);
            _cb.LineTo(150, 60);
            _cb.LineTo(30, 60);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(35, 53);
            _cb.ShowText("46 - Data da Solicitação");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(40, 40);
            // DataSolicitacao is read without a null check and printed as a short date in the
            // current culture.
            _cb.ShowText(guiaInternacao.DataSolicitacao.ToString("d"));
            _cb.EndText();

            _cb.MoveTo(160, 35);
            _cb.LineTo(290, 35);
            _cb.LineTo(290, 60);
            _cb.LineTo(160, 60);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(165, 53);
            _cb.ShowText("47 - Ass. Profissional Solicitante");
            _cb.EndText();

            _cb.MoveTo(300, 35);
            _cb.LineTo(430, 35);
            _cb.LineTo(430, 60);
            _cb.LineTo(300, 60);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(305, 53);
            _cb.ShowText("48 - Ass. Beneficiário / Responsável");
            _cb.EndText();

            _cb.MoveTo(440, 35);
            _cb.LineTo(570, 35);
            _cb.LineTo(570, 60);
            _cb.LineTo(440, 60);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(445, 53);
            _cb.ShowText("49 - Ass. Responsável Autorização");
            _cb.EndText();

            #endregion
        }

        /// <summary>
        /// Draws the fixed top of one landscape expense page: logo, title, guide number, two rows
        /// of boxes, two section bars, column labels, 38 guide lines and the outer frame. It resets
        /// _posYInicioAtual to zero first. Every run therefore lays out the same positions and ends
        /// with _posYInicioAtual at 462, the label baseline DespesasGuiaDespesa starts from.
        /// </summary>
        private void CabecalhoGuiaDespesa(GuiaInternacao guiaInternacao)
        {
            if (guiaInternacao.BeneficiarioConvenio.Convenio.Imagem != null && guiaInternacao.BeneficiarioConvenio.Convenio.Imagem.Length > 0)
            {
                var imagem = Image.GetInstance(guiaInternacao.BeneficiarioConvenio.Convenio.Imagem);
                imagem.ScalePercent(25f);
                // The logo is placed near the top-left of the rotated page, whose height is 595.
                imagem.SetAbsolutePosition(10, 540);
                _doc.Add(imagem);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(650, 578);
            _cb.ShowText("2- Nº Guia no Prestador");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(735, 576);
            // The guide number is truncated to 14 characters to fit beside its label at 12 points.
            _cb.ShowText(guiaInternacao.NumeroGuiaPrestador.Truncate(14));
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(325, 565);
            _cb.ShowText("GUIA DE OUTRAS DESPESAS");
            _cb.EndText();

            // This reset is needed on every page, because RodapeGuiaDespesa leaves
            // _posYInicioAtual at 13. Without it NovaLinha would step down from 13 instead of
            // starting at 512.
            _posYInicioAtual = 0;

            NovaLinha();
            // The first row sits at y 512. Its boxes run from x 10 to 130 and 135 to 315, each new
            // box starting 5 points after the previous one ends.
            NovoCampo(120, "1 - Registro ANS", guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns);
            NovoCampo(180, "2 - Número da Guia Principal", guiaInternacao.NumeroGuiaOperadora ?? "");

            // The bar is drawn at 502, and the next row of boxes moves down to 481.
            NovoHeader("Dados do Contratado Executante");

            // These boxes print labels only, with empty values. They span x 10 to 160, 165 to 725
            // and 730 to 830.
            NovoCampo(150, "3 - Código na Operadora", "");
            NovoCampo(560, "4 - Nome do Contratado", "");
            NovoCampo(100, "5 - Código CNES", "");

            // The bar falls at 471, and _posYInicioAtual drops to 450 for content below it.
            NovoHeader("Código de Despesas Realizadas CD = 1-Gases Medicinais  2-Medicamentos  3-Materiais  5-Diárias  7-Taxas e aluguéis  8-OPME");
            // Raising the position by 12 puts the column labels at 462, just under the bar at 471,
            // instead of leaving a full box-row gap.
            _posYInicioAtual += 12;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(15, _posYInicioAtual);
            _cb.ShowText("6-CD");

            _cb.SetTextMatrix(40, _posYInicioAtual);
            _cb.ShowText("7-Data");

            _cb.SetTextMatrix(85, _posYInicioAtual);
            _cb.ShowText("8-Hora Inicial");

            _cb.SetTextMatrix(125, _posYInicioAtual);
            _cb.ShowText("9-Hora Final");

            _cb.SetTextMatrix(160, _posYInicioAtual);
            _cb.ShowText("10-Tabela");

            _cb.SetTextMatrix(190, _posYInicioAtual);
            _cb.ShowText("11-Código do Item");

            _cb.SetTextMatrix(240, _posYInicioAtual);
            _cb.ShowText("12-Qtde.");

            _cb.SetTextMatrix(265, _posYInicioAtual);
            _cb.ShowText("13-% Red. / Acresc.");

            _cb.SetTextMatrix(315, _posYInicioAtual);
            _cb.ShowText("14-Valor Unitário R$");

            _cb.SetTextMatrix(365, _posYInicioAtual);
            _cb.ShowText("15-Valor Total - R$");

            _cb.SetTextMatrix(415, _posYInicioAtual);
            _cb.ShowText("16-Descrição");
            _cb.EndText();

            // Guide lines start 3 points below the label baseline, at 459.
            var posYlinha = _posYInicioAtual - 3;

            //Linhas vazias
            for (var i = 0; i <= 37; i++)
            {
                // The loop draws 38 lines, from 448 down to 41 (459 − 11 × 38). Their number
                // matches the 38 rows per page in DespesasGuiaDespesa, and the last one sits just
                // above the frame's lower edge at 35.
                posYlinha = posYlinha - 11;

                _cb.SetColorStroke(BaseColor.Gray);

                _cb.MoveTo(15, posYlinha);
                _cb.LineTo(30, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(40, posYlinha);
                _cb.LineTo(75, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(85, posYlinha);
                _cb.LineTo(115, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(125, posYlinha);
                _cb.LineTo(150, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(160, posYlinha);
                _cb.LineTo(180, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(190, posYlinha);
                _cb.LineTo(230, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(240, posYlinha);
                _cb.LineTo(255, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(265, posYlinha);
                _cb.LineTo(305, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(315, posYlinha);
                _cb.LineTo(355, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(365, posYlinha);
                _cb.LineTo(405, posYlinha);
                _cb.ClosePathStroke();

                _cb.MoveTo(415, posYlinha);
                _cb.LineTo(825, posYlinha);
                _cb.ClosePathStroke();
            }

            _cb.SetColorStroke(BaseColor.Black);
            // The frame outlines x 10 to 830 and y 35 to 468, enclosing the table and the second
            // row of boxes. The footer boxes sit below it.
            _cb.Rectangle(10, 35, 820, 433);
            _cb.Stroke();
        }

        /// <summary>
        /// Writes one row per procedure with a non-null TipoDespesa. Up to 38 rows go on each page,
        /// breaking with footer, NewPage and header. The final footer is drawn by GerarPdf.
        /// </summary>
        private void DespesasGuiaDespesa(GuiaInternacao guiaInternacao)
        {
            // The rows start from the label baseline left by the header, 462.
            _posY = _posYInicioAtual;
            // Starting at −1 makes the first item index 0. The 39th item reaches 38, resets to 0
            // and moves to a new page, so each page holds 38 rows. Forty expenses give 38 rows on
            // page one and 2 on page two.
            var contTotal = -1;
            var despesasOperadora = guiaInternacao.Procedimentos.Where(x => x.TipoDespesa != null);
            foreach (var procedimento in despesasOperadora)
            {
                contTotal++;
                //Quebra de Pagina
                if (contTotal >= 38)
                {
                    contTotal = 0;
                    // _posY is restored from _posYInicioAtual before RodapeGuiaDespesa sets that
                    // field to 13. The header then recomputes the same 462, so the new page's rows
                    // line up with its guide lines.
                    _posY = _posYInicioAtual;
                    RodapeGuiaDespesa();
                    _doc.NewPage();
                    CabecalhoGuiaDespesa(guiaInternacao);
                }

                // Rows step down 11 points, the same as the guide lines. The first baseline is
                // 451, 3 points above the line at 448, and the 38th is 44, above the line at 41.
                _posY = _posY - 11;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);

                //pro cd 0 nao imprimir campo de tipo despesa aqui, ele devera ser apenas 1 ,2 3,5, 7, 8
                if (procedimento.TipoDespesa != TipoDespesa.Nenhum)
                {
                    _cb.SetTextMatrix(15, _posY);
                    // The printed code comes from the RetornaValue extension on the expense type.
                    // Nenhum prints nothing in the CD column.
                    _cb.ShowText(procedimento.TipoDespesa.RetornaValue().ToString());
                }
                // The date and start and end time columns are written as empty strings, so those
                // cells stay blank.
                _cb.SetTextMatrix(40, _posY);
                _cb.ShowText("");

                _cb.SetTextMatrix(85, _posY);
                _cb.ShowText("");

                _cb.SetTextMatrix(125, _posY);
                _cb.ShowText("");

                _cb.SetTextMatrix(160, _posY);
                // A null Procedimento prints an empty cell through ?. and ??. The "D" format
                // writes the table code as plain decimal digits.
                _cb.ShowText(procedimento.Procedimento?.TabelaProcedimento.Codigo.ToString("D") ?? string.Empty);

                _cb.SetTextMatrix(190, _posY);
                _cb.ShowText(procedimento.Procedimento?.Codigo ?? string.Empty);

                _cb.SetTextMatrix(240, _posY);
                // The quantity uses ToString without a culture argument, unlike the portrait rows,
                // which pass CurrentCulture explicitly.
                _cb.ShowText(procedimento.QuantidadeSolicitada.ToString());

                _cb.SetTextMatrix(315, _posY);
                _cb.ShowText(string.Empty);

                _cb.SetTextMatrix(365, _posY);
                _cb.ShowText(string.Empty);

                _cb.SetTextMatrix(415, _posY);
                // The description is cut to 109 characters to fit the 415 to 825 column at 7
                // points.
                _cb.ShowText(procedimento.Procedimento?.Descricao.Truncate(109) ?? string.Empty);

                _cb.EndText();
            }
        }

        /// <summary>
        /// Draws seven empty total boxes, 113 wide, in one row at y 13 to 31, below the frame. The
        /// boxes begin at x 10, 128, 246 and so on up to 718, the last ending at 831. It relies on
        /// _posXFimObjectoAnterior being zero, as the header's last NovoHeader leaves it, since
        /// DespesasGuiaDespesa never changes it.
        /// </summary>
        private void RodapeGuiaDespesa()
        {
            _posYInicioAtual = 13;

            NovoCampo(113, "17 - Total Gases Medicinais R$", "");
            NovoCampo(113, "18 - Total Medicamentos R$", "");
            NovoCampo(113, "19 - Total Materiais R$", "");
            NovoCampo(113, "20 - Total Diárias R$", "");
            NovoCampo(113, "21 - Total Taxas e Aluguéis R$", "");
            NovoCampo(113, "22 - Total OPME R$", "");
            NovoCampo(113, "23 - Total Geral R$", "");
        }

        /// <summary>
        /// Starts a new row of boxes. Zero (the sentinel) jumps to the top row, 512. Any other
        /// value moves down 21 points, an 18-point box plus a 3-point gap. It also resets the x
        /// cursor so the next box starts at the left edge.
        /// </summary>
        private void NovaLinha()
        {
            if (_posYInicioAtual == 0)
            {
                _posYInicioAtual = 512;
            }
            else
            {
                _posYInicioAtual = _posYInicioAtual - 21;
            }

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws one labelled box at the current row and advances the x cursor. The first box on a
        /// row starts at x 10, and each later one starts 5 points after the previous box's end.
        /// Widths 120 then 180 give boxes at 10 to 130 and 135 to 315, leaving the cursor at 315.
        /// No width check is made against the page edge.
        /// </summary>
        private void NovoCampo(int tamanho, string titulo, string valor)
        {
            int posX;

            if (_posXFimObjectoAnterior == 0)
            {
                posX = 10;
            }
            else
            {
                posX = _posXFimObjectoAnterior + 5;
            }

            // Boxes are always 18 points high. The title sits 13 points above the row baseline in
            // 5-point bold, and the value sits 3 points above it in 7 points, 10 points in from
            // the box edge.
            _cb.Rectangle(posX, _posYInicioAtual, tamanho, 18);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(posX + 3, _posYInicioAtual + 13);
            _cb.ShowText(titulo);

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, _posYInicioAtual + 3);
            _cb.ShowText(valor);
            _cb.EndText();

            _posXFimObjectoAnterior = posX + tamanho;
        }

        /// <summary>
        /// Drops 10 points and draws a 7-point gray bar across the full frame width, x 10 to 830,
        /// with its title 2 points above the bar's bottom. It then drops another 21 points and
        /// resets the x cursor, so the next NovoCampo starts a new row at the left edge. From 481
        /// this gives a bar at 471 and a next row at 450.
        /// </summary>
        private void NovoHeader(string titulo)
        {
            _posYInicioAtual = _posYInicioAtual - 10;

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(10, _posYInicioAtual, 820, 7);
            _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(13, _posYInicioAtual + 2);
            _cb.ShowText(titulo);
            _cb.EndText();

            _posYInicioAtual = _posYInicioAtual - 21;
            _posXFimObjectoAnterior = 0;
        }
    }
}
