/*
 * Builds an admission request form as a PDF with iTextSharp, drawing every box, label and value at
 * fixed coordinates on the direct content. GerarPdf works in stages. First it writes a portrait
 * document with the items that have no TipoDespesa, 16 rows per page. If any item has a
 * TipoDespesa, it then writes a landscape expenses document with those items, 38 rows per page.
 * Both are closed and their bytes kept, then a second pass stamps a running "n de total" counter
 * on each page, and PdfSmartCopy joins them in order. The helpers share instance fields: the
 * current Document, writer, content byte, and the cursors _posY, _posYInicioAtual and
 * _posXFimObjectoAnterior. Each header must therefore run before its rows and each footer after
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    /// <summary>
    /// All drawing state lives in instance fields that the helpers read and overwrite. One instance
    /// should therefore run one GerarPdf call at a time, and each call starts by resetting the page
    /// counters.
    /// </summary>
    public class SolicitacaoInternacaoPdf
    {
        /// <summary>
        /// The document being written right now: the portrait form, then the landscape form, then
        /// the merge container. Each stage assigns a new one.
        /// </summary>
        private Document _doc;
        /// <summary>
        /// Holds the bytes of the current stage only. Every stage replaces it, so its contents must
        /// be copied out with ToArray before the next assignment, as GerarPdf does after each
        /// Close.
        /// </summary>
        private MemoryStream _output;
        /// <summary>
        /// The writer bound to _doc and _output. It exists only to supply DirectContent for the
        /// current stage.
        /// </summary>
        private PdfWriter _writer;

        /// <summary>
        /// The canvas every helper draws on. Coordinates are in points from the bottom-left corner,
        /// so a larger y is higher on the page.
        /// </summary>
        private PdfContentByte _cb;
        /// <summary>
        /// Bound to _cb and used only where text must wrap or be centred. In the shown code that is
        /// the two-line title of the admission form.
        /// </summary>
        private ColumnText _ct;

        /// <summary>
        /// Reused for three jobs: counting the pages of each closed form, and feeding the stamper
        /// in the numbering pass.
        /// </summary>
        private PdfReader _pdfReader;

        /// <summary>
        /// Baseline of the last row drawn in a list. It counts down 10 points per row on the
        /// portrait form and 11 on the landscape one.
        /// </summary>
        private int _posY;
        /// <summary>
        /// Bottom edge of the current row of boxed fields on the expenses page. The value 0 means
        /// no row has been started on this page yet, which NovaLinha relies on.
        /// </summary>
        private int _posYInicioAtual;
        /// <summary>
        /// Right edge of the last field drawn with NovoCampo. The value 0 means the next field
        /// opens a new row at the left margin.
        /// </summary>
        private int _posXFimObjectoAnterior;

        /// <summary>
        /// Sum of the page counts of both forms. It must be complete before the numbering pass,
        /// which prints it on every page.
        /// </summary>
        private int _totalPagina;
        /// <summary>
        /// Running page number shared by both forms during stamping, so the landscape pages
        /// continue the count of the portrait ones.
        /// </summary>
        private int _paginaAtual;


        /// <summary>
        /// Builds the admission form, plus the expenses form when needed, stamps page numbers
        /// across both and merges them. The same bytes are returned and assigned to pdfByteArray;
        /// on error both are empty.
        /// </summary>
        public byte[] GerarPdf(GuiaInternacao guiaInternacao, byte[] logoConvenio, out byte[] pdfByteArray)
        {
            // Pre-set so that both the out parameter and the return value are an empty array if
            // generation throws.
            pdfByteArray = new byte[0];
            // Both counters are reset because the instance keeps them from any earlier call.
            // Without this, a second call would keep counting from the previous total.
            _totalPagina = 0;
            _paginaAtual = 0;

            // Raw bytes of each closed form, admission first and expenses second if present.
            var listaPdfGuiaSadt = new List<byte[]>();
            // The same forms after the page counter has been stamped, kept in the same order for
            // the merge.
            var listaPdfGuiaSadtAjustado = new List<byte[]>();

            try
            {
                // Margins only affect content added through _doc, such as the logo. Everything
                // else is placed on _cb at absolute positions on the 595 by 842 point portrait
                // page.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                // The writer must be attached before Open, and DirectContent is read only after
                // Open.
                _writer = PdfWriter.GetInstance(_doc, _output);
                _doc.Open();

                _cb = _writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                // The ColumnText shares _cb, so its text lands on the same page layer as the
                // boxes.
                _ct = new ColumnText(_cb);

                // Header, rows and then footer, in that order. The header rules the grid and sets
                // _posY, the rows count down from it, and the footer closes the last page. Page
                // breaks inside the rows repeat the header and footer for earlier pages.
                CabecalhoGuiaInternacao(guiaInternacao, logoConvenio);
                ProcedimentosGuiaInternacao(guiaInternacao, logoConvenio);
                RodapeGuiaInternacao(guiaInternacao);

                // Close finishes the PDF and by default closes _output too. MemoryStream.ToArray
                // still returns the data of a closed stream, so the next line works.
                _doc.Close();
                listaPdfGuiaSadt.Add(_output.ToArray());
                // The PDF is re-read only to learn its page count, which feeds the "n de total"
                // footer.
                _pdfReader = new PdfReader(_output.ToArray());
                // Example: a portrait form with 20 items spans 2 pages, so _totalPagina becomes 2
                // before any expenses pages are added.
                _totalPagina += _pdfReader.NumberOfPages;

                // The expenses form is produced only when at least one item has a TipoDespesa;
                // otherwise the merged PDF holds just the admission form.
                if (guiaInternacao.Procedimentos.Count(x => x.TipoDespesa != null) > 0)
                {
                    // Rotate turns A4 into landscape, so the expenses layout works in a coordinate
                    // space about 842 wide and 595 high.
                    _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
                    _output = new MemoryStream();
                    _writer = PdfWriter.GetInstance(_doc, _output);
                    _doc.Open();

                    _cb = _writer.DirectContent;
                    _cb.SetLineWidth(0.5f);
                    _ct = new ColumnText(_cb);

                    // Same sequence as the portrait form, but the landscape helpers use the
                    // _posYInicioAtual row cursor instead of fixed y values for the top block.
                    CabecalhoGuiaDespesa(guiaInternacao);
                    DespesasGuiaDespesa(guiaInternacao);
                    RodapeGuiaDespesa();

                    _doc.Close();
                    // Example: 45 expense items fill 2 landscape pages (38 + 7 rows). With the 2
                    // portrait pages above, the total is 4.
                    listaPdfGuiaSadt.Add(_output.ToArray());
                    _pdfReader = new PdfReader(_output.ToArray());
                    _totalPagina += _pdfReader.NumberOfPages;
                }

                // Page numbers are stamped in a second pass because the total page count is only
                // known after every document has been closed and re-read.
                for (var i = 0; i < listaPdfGuiaSadt.Count; i++)
                {
                    // Each stored form is read back so text can be drawn over its finished pages
                    // without rebuilding them.
                    var pdfByte = listaPdfGuiaSadt[i];
                    _pdfReader = new PdfReader(pdfByte);
                    _output = new MemoryStream();

                    // The stamper writes into _output only when disposed. That is why ToArray is
                    // called after this using block ends and not inside it.
                    using (var stamper = new PdfStamper(_pdfReader, _output))
                    {
                        for (var a = 1; a <= _pdfReader.NumberOfPages; a++)
                        {
                            // Over-content is drawn on top of what the page already holds, so the
                            // counter shows even where a box was filled.
                            var cb = stamper.GetOverContent(a);
                            cb.SetLineWidth(0.5f);

                            // The x offset centres the page counter on the page width: portrait A4
                            // for the first document, rotated landscape for the expenses document.
                            var xMsg = i == 0 ? 275 : 410;

                            cb.BeginText();
                            cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5.0f);
                            // y 4 is just above the bottom edge, below both footers: the portrait
                            // signature boxes start at y 35 and the landscape totals row at y 13.
                            cb.SetTextMatrix(xMsg, 4);
                            // _paginaAtual is not reset between the two documents, so numbering runs
                            // across both documents, giving "n de total" over the merged file;
                            // _totalPagina must already hold the sum of both page counts before
                            // this loop starts.
                            cb.ShowText((++_paginaAtual).ToString() + " de " + _totalPagina.ToString());
                            // Example with 2 portrait and 2 landscape pages: the pages read "1 de
                            // 4", "2 de 4", "3 de 4" and "4 de 4".
                            cb.EndText();
                        }
                    }

                    // Stamped bytes are kept in the same order as the raw list, admission first.
                    listaPdfGuiaSadtAjustado.Add(_output.ToArray());
                }


                // This final Document is only a container for PdfSmartCopy; its page size is
                // irrelevant because each copied page keeps its own size and orientation.
                _doc = new Document();
                _output = new MemoryStream();

                // PdfSmartCopy reuses identical resources, such as fonts, that appear in both
                // documents, which keeps the merged file smaller.
                using (var copy = new PdfSmartCopy(_doc, _output))
                {
                    // The container is opened only after PdfSmartCopy is attached to it. Title and
                    // author are set on the merged file alone; the intermediate forms carry none.
                    _doc.Open();
                    _doc.AddTitle("Guia de Solicitação de Internação");
                    _doc.AddAuthor("Pelnerex Tecnologia");

                    for (var i = 0; i < listaPdfGuiaSadtAjustado.Count; i++)
                    {
                        // Each stamped form is opened in turn, and its pages are imported and
                        // appended in page order before the reader is disposed.
                        using (var reader = new PdfReader(listaPdfGuiaSadtAjustado[i]))
                        {
                            for (var n = 1; n <= reader.NumberOfPages; n++)
                            {
                                copy.AddPage(copy.GetImportedPage(reader, n));
                            }
                        }
                    }

                    _doc.Close();
                }

                // The merged file is stored in the out parameter and also returned, so both hold
                // the same array.
                pdfByteArray = _output.ToArray();

                return pdfByteArray;
            }
            catch (Exception)
            {
                // Any exception in the stages above is swallowed here. Callers see failure only as
                // a zero-length array, never as an exception.
                return pdfByteArray;
            }
        }

        /// <summary>
        /// Draws the portrait top section, fields 1 to 38, at fixed coordinates. It ends by ruling
        /// the empty procedure grid and positioning _posY for ProcedimentosGuiaInternacao. It runs
        /// once per portrait page.
        /// </summary>
        void CabecalhoGuiaInternacao(GuiaInternacao guiaInternacao, byte[] logoConvenio)
        {
            // logoConvenio must not be null; an empty array simply skips the logo.
            if (logoConvenio.Length > 0)
            {
                // The logo is scaled to 25 percent and placed with its lower-left corner at (30,
                // 790). It goes through _doc, so it appears on whatever page is current.
                var imgProtesta = iTextSharp.text.Image.GetInstance(logoConvenio);
                imgProtesta.ScalePercent(25f);
                imgProtesta.SetAbsolutePosition(30f, 790f);
                _doc.Add(imgProtesta);
            }

            // Text is painted with the fill colour, so black is set here before any label is
            // shown.
            _cb.SetColorFill(BaseColor.Black);
            _cb.SetLineWidth(0.5f);

            // Each call to Go consumes the column's content, so the title is drawn once per page
            // header.
            _ct.SetSimpleColumn(new Phrase(new Chunk("GUIA DE SOLICITAÇÃO" + Environment.NewLine + "DE INTERNAÇÃO", FontFactory.GetFont("Helvetica-Bold", 15, Font.NORMAL))), 20, 830, 570, 50, 15, Element.ALIGN_CENTER);
            _ct.Go();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            // The provider guide number sits at the top right, beside the title. The 14-point
            // value at x 485 follows the 7-point label at x 400.
            _cb.SetTextMatrix(400, 810);
            _cb.ShowText("2 - Nº Guia no Prestador");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 14);
            _cb.SetTextMatrix(485, 807);
            _cb.ShowText(guiaInternacao.NumeroGuiaPrestador ?? string.Empty);
            _cb.EndText();

            // Each field follows one pattern: a 25-point outlined box, a 7-point bold label near
            // its top and a 9-point value near its bottom. Here the box runs from y 755 to 780,
            // the label sits at 773 and the value at 760.
            _cb.MoveTo(30, 755); _cb.LineTo(120, 755); _cb.LineTo(120, 780); _cb.LineTo(30, 780); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 773);
            _cb.ShowText("1 - Registro ANS");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 760);
            // ContratadoConvenioSolicitante and its Convenio are dereferenced directly. Only a
            // null RegistroAns is turned into an empty string.
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns ?? string.Empty);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(130, 755); _cb.LineTo(350, 755); _cb.LineTo(350, 780); _cb.LineTo(130, 780); _cb.ClosePathStroke();
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(135, 773);
            _cb.ShowText("3 - Número da Guia Atribuído pela Operadora");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(140, 760);
            _cb.ShowText(guiaInternacao.NumeroGuiaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(30, 725); _cb.LineTo(170, 725); _cb.LineTo(170, 750); _cb.LineTo(30, 750); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 743);
            _cb.ShowText("4 - Data da Autorização");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 730);
            // "d" is the short date pattern of the current thread culture, so the printed order of
            // day and month depends on where this runs. A null date prints nothing.
            _cb.ShowText(guiaInternacao.DataAutorizacao?.ToString("d") ?? "");
            _cb.EndText();

            // The rectangle is traced from its right edge; the shape is the same as tracing from
            // the left.
            _cb.MoveTo(350, 725); _cb.LineTo(180, 725); _cb.LineTo(180, 750); _cb.LineTo(350, 750); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(185, 743);
            _cb.ShowText("5 - Senha");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(190, 730);
            // Field 5 shows NumeroGuiaOperadora, the same value printed in field 3.
            _cb.ShowText(guiaInternacao.NumeroGuiaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(530, 725); _cb.LineTo(360, 725); _cb.LineTo(360, 750); _cb.LineTo(530, 750); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(365, 743);
            _cb.ShowText("6 - Data de Validade da Senha");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(370, 730);
            _cb.ShowText(guiaInternacao.DataValidade?.ToString("d") ?? string.Empty);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            // Section bars are 10-point strips that are filled and never stroked. The section
            // title is written 3 points above their lower edge.
            _cb.MoveTo(30, 710); _cb.LineTo(570, 710); _cb.LineTo(570, 720); _cb.LineTo(30, 720); _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 713);
            _cb.ShowText("Dados do Beneficiário");
            _cb.EndText();

            _cb.MoveTo(30, 680); _cb.LineTo(280, 680); _cb.LineTo(280, 705); _cb.LineTo(30, 705); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 698);
            _cb.ShowText("7 - Número da Carteira");
            _cb.EndText();
            var numeroCarteira = "";
            // When BeneficiarioConvenio is null or default, the card number stays empty rather
            // than throwing.
            if (!TypeTools.IsNullOrDefault(guiaInternacao.BeneficiarioConvenio))
                numeroCarteira = guiaInternacao.BeneficiarioConvenio.NumeroCartao;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 685);
            _cb.ShowText(numeroCarteira);
            _cb.EndText();

            _cb.MoveTo(430, 680); _cb.LineTo(290, 680); _cb.LineTo(290, 705); _cb.LineTo(430, 705); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(295, 698);
            _cb.ShowText("8 - Validade da Carteira");
            _cb.EndText();
            var validadeCarteira = "";
            // ValidadeCartao is checked both for default and with ?., so a missing date leaves the
            // field blank.
            if (!TypeTools.IsNullOrDefault(guiaInternacao.BeneficiarioConvenio) && !TypeTools.IsNullOrDefault(guiaInternacao.BeneficiarioConvenio.ValidadeCartao))
                validadeCarteira = guiaInternacao.BeneficiarioConvenio.ValidadeCartao?.ToString("d");
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(300, 685);
            _cb.ShowText(validadeCarteira);
            _cb.EndText();

            _cb.MoveTo(570, 680); _cb.LineTo(440, 680); _cb.LineTo(440, 705); _cb.LineTo(570, 705); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(445, 698);
            _cb.ShowText("9 - Atendimento a RN (Sim ou Não)");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(450, 685);
            // A boolean flag, printed as the fixed words "Sim" or "Não".
            _cb.ShowText(guiaInternacao.AtendimentoRn ? "Sim" : "Não");
            _cb.EndText();

            _cb.MoveTo(30, 650); _cb.LineTo(430, 650); _cb.LineTo(430, 675); _cb.LineTo(30, 675); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 668);
            _cb.ShowText("10 - Nome");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 655);
            // ?. guards only BeneficiarioConvenio; a non-null BeneficiarioConvenio with a null
            // Beneficiario would still throw.
            _cb.ShowText(guiaInternacao.BeneficiarioConvenio?.Beneficiario.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(570, 650); _cb.LineTo(440, 650); _cb.LineTo(440, 675); _cb.LineTo(570, 675); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(445, 668);
            _cb.ShowText("11 - Cartão Nacional de Saúde");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(450, 655);
            // As with the name above, only BeneficiarioConvenio is guarded by ?.; Beneficiario
            // itself is read directly.
            _cb.ShowText(guiaInternacao.BeneficiarioConvenio?.Beneficiario.NumeroCns ?? string.Empty);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 635); _cb.LineTo(570, 635); _cb.LineTo(570, 645); _cb.LineTo(30, 645); _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 638);
            _cb.ShowText("Dados do Contratado Solicitante");
            _cb.EndText();

            // The requesting contractor block uses ContratadoConvenioSolicitante and its
            // Contratado without null checks. Only the string values fall back to empty.
            _cb.MoveTo(30, 605); _cb.LineTo(230, 605); _cb.LineTo(230, 630); _cb.LineTo(30, 630); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 623);
            _cb.ShowText("12 - Código na Operadora");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 610);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(240, 605); _cb.LineTo(570, 605); _cb.LineTo(570, 630); _cb.LineTo(240, 630); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(245, 623);
            _cb.ShowText("13 - Nome do Contratado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(250, 610);
            _cb.ShowText(guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(30, 575); _cb.LineTo(230, 575); _cb.LineTo(230, 600); _cb.LineTo(30, 600); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 593);
            _cb.ShowText("14 - Nome do Profissional Solicitante");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 580);
            // ProfissionalSolicitante is read directly. ConselhoProfissional and UfConselho are
            // optional and print empty when null.
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.Nome ?? string.Empty);
            _cb.EndText();
            _cb.MoveTo(240, 575); _cb.LineTo(320, 575); _cb.LineTo(320, 600); _cb.LineTo(240, 600); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(245, 593);
            _cb.ShowText("15 - Conselho Prof.");
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(250, 580);
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.ConselhoProfissional?.Sigla ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(410, 575); _cb.LineTo(330, 575); _cb.LineTo(330, 600); _cb.LineTo(410, 600); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(335, 593);
            _cb.ShowText("16 - Nº Conselho");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(340, 580);
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.NumeroConselhoProfissional ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(420, 575); _cb.LineTo(480, 575); _cb.LineTo(480, 600); _cb.LineTo(420, 600); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(425, 593);
            _cb.ShowText("17 - UF");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(430, 580);
            _cb.ShowText(guiaInternacao.ProfissionalSolicitante.UfConselho?.Sigla ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(490, 575); _cb.LineTo(570, 575); _cb.LineTo(570, 600); _cb.LineTo(490, 600); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(495, 593);
            _cb.ShowText("18 - Código CBO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(500, 580);
            // CboProfissionalSolicitante, ProfissionalSolicitante and
            // ContratadoConvenioSolicitante are dereferenced without null checks, so they are
            // required inputs.
            _cb.ShowText(guiaInternacao.CboProfissionalSolicitante.Codigo.ToString());
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 560); _cb.LineTo(570, 560); _cb.LineTo(570, 570); _cb.LineTo(30, 570); _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 563);
            _cb.ShowText("Dados do Hospital / Local Solicitado / Dados da Internação");
            _cb.EndText();

            // Hospital row at y 530 to 555. Field 21 gets a label but no value.
            _cb.MoveTo(30, 530); _cb.LineTo(180, 530); _cb.LineTo(180, 555); _cb.LineTo(30, 555); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 548);
            _cb.ShowText("19 - Código na Operadora / CNPJ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 535);
            // The hospital fields are left blank whenever an Atendimento is linked, and are filled
            // from HospitalConvenioSolicitado only when there is none.
            _cb.ShowText(guiaInternacao.Atendimento != null ? string.Empty : guiaInternacao.HospitalConvenioSolicitado.CodigoNaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(190, 530); _cb.LineTo(440, 530); _cb.LineTo(440, 555); _cb.LineTo(190, 555); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(195, 548);
            _cb.ShowText("20 - Nome do Hospital / Local Solicitado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(200, 535);
            _cb.ShowText(guiaInternacao.Atendimento != null ? string.Empty : guiaInternacao.HospitalConvenioSolicitado.Contratado.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(450, 530); _cb.LineTo(570, 530); _cb.LineTo(570, 555); _cb.LineTo(450, 555); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(455, 548);
            _cb.ShowText("21 - Data sugerida internação");
            _cb.EndText();

            // Six narrow fields share the row from y 500 to 525, each 80 to 85 points wide with
            // 10-point gaps.
            _cb.MoveTo(30, 500); _cb.LineTo(110, 500); _cb.LineTo(110, 525); _cb.LineTo(30, 525); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 518);
            _cb.ShowText("22 - Caráter Atend.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(32, 505);
            // This value is set at 8 points, not 9, and starts at x 32 instead of 40, leaving room
            // for a longer description in the 80-point box.
            _cb.ShowText(guiaInternacao.CaraterAtendimento.GetDescription());
            _cb.EndText();

            _cb.MoveTo(120, 500); _cb.LineTo(200, 500); _cb.LineTo(200, 525); _cb.LineTo(120, 525); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(125, 518);
            _cb.ShowText("23 - Tipo Internação");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(130, 505);
            _cb.ShowText(guiaInternacao.TipoInternacao.GetDescription());
            _cb.EndText();

            _cb.MoveTo(210, 500); _cb.LineTo(295, 500); _cb.LineTo(295, 525); _cb.LineTo(210, 525); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(215, 518);
            _cb.ShowText("24 - Regime Internação");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(220, 505);
            _cb.ShowText(guiaInternacao.RegimeInternacao.GetDescription());
            _cb.EndText();

            _cb.MoveTo(305, 500); _cb.LineTo(390, 500); _cb.LineTo(390, 525); _cb.LineTo(305, 525); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(310, 518);
            _cb.ShowText("25 - Qtde. Diárias Solic.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(315, 505);
            _cb.ShowText(guiaInternacao.QuantidadeDiariaSolicitada.ToString());
            _cb.EndText();

            _cb.MoveTo(400, 500); _cb.LineTo(480, 500); _cb.LineTo(480, 525); _cb.LineTo(400, 525); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(405, 518);
            _cb.ShowText("26 – Previsão OPME");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(410, 505);
            // A fixed "Não" is printed; no property of guiaInternacao is read for field 26.
            _cb.ShowText("Não");
            _cb.EndText();

            _cb.MoveTo(490, 500); _cb.LineTo(570, 500); _cb.LineTo(570, 525); _cb.LineTo(490, 525); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(495, 518);
            _cb.ShowText("27 – Previsão Quimio.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(500, 505);
            // Also fixed: field 27 always shows "Não".
            _cb.ShowText("Não");
            _cb.EndText();

            _cb.SetColorFill(BaseColor.White);
            // ClosePathFillStroke fills the box white and outlines it. Only the label is written
            // inside the area from y 420 to 495.
            _cb.MoveTo(30, 420); _cb.LineTo(570, 420); _cb.LineTo(570, 495); _cb.LineTo(30, 495); _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 488);
            _cb.ShowText("28 - Indicação Clínica");
            _cb.EndText();
            // Go is called here with no new text set, so it only flushes whatever is left in the
            // column.
            _ct.Go();

            _cb.SetColorFill(BaseColor.LightGray);
            // Rectangle adds the box to the path and ClosePathFillStroke paints it grey with a
            // black border. The fill is switched back to black before the label so the text stays
            // readable.
            _cb.Rectangle(30, 390, 85, 25); _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 408);
            _cb.ShowText("29 - CID 10 Principal");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 395);
            // Only the main diagnosis code has a value. A null CidPrincipal leaves the box blank.
            _cb.ShowText(guiaInternacao.CidPrincipal == null ? string.Empty : guiaInternacao.CidPrincipal.Codigo);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(125, 390, 85, 25); _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(130, 408);
            _cb.ShowText("30 - CID 10 (2)");
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(220, 390, 85, 25); _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(225, 408);
            _cb.ShowText("31 - CID 10 (3)");
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(315, 390, 85, 25); _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(320, 408);
            _cb.ShowText("32 - CID 10 (4)");
            _cb.EndText();

            _cb.MoveTo(410, 390); _cb.LineTo(570, 390); _cb.LineTo(570, 415); _cb.LineTo(410, 415); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(415, 408);
            _cb.ShowText("33 - Indicação de Acidente");
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(420, 395);
            // IndicacaoAcidente is read without a null check, like the other description fields in
            // this form.
            _cb.ShowText(guiaInternacao.IndicacaoAcidente.GetDescription());
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.MoveTo(30, 375); _cb.LineTo(570, 375); _cb.LineTo(570, 385); _cb.LineTo(30, 385); _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 378);
            _cb.ShowText("Procedimentos ou Itens Assistenciais Solicitados");
            _cb.EndText();

            _cb.SetColorFill(BaseColor.White);
            // The white procedure box spans y 195 to 370. The 16 ruled lines drawn below fall
            // inside it.
            _cb.MoveTo(30, 195); _cb.LineTo(570, 195); _cb.LineTo(570, 370); _cb.LineTo(30, 370); _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            // The column titles start at x 40, 80, 150, 470 and 520, which are the same x values
            // where each ruled segment below begins.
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

            // The procedure area holds 16 ruled lines, 10 points apart, from y 350 down to y 200,
            // inside the box that spans y 195 to 370.
            _posY = 360;
            for (var i = 0; i < 16; i++)
            {
                _posY -= 10;

                // Grid lines are grey. Each ClosePathStroke on a two-point path strokes a single
                // segment.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(40, _posY); _cb.LineTo(70, _posY); _cb.ClosePathStroke();
                _cb.MoveTo(80, _posY); _cb.LineTo(140, _posY); _cb.ClosePathStroke();
                _cb.MoveTo(150, _posY); _cb.LineTo(460, _posY); _cb.ClosePathStroke();
                _cb.MoveTo(470, _posY); _cb.LineTo(510, _posY); _cb.ClosePathStroke();
                _cb.MoveTo(520, _posY); _cb.LineTo(560, _posY); _cb.ClosePathStroke();
            }

            // Stroke colour goes back to black so the footer and any later boxes are outlined in
            // black, not grey.
            _cb.SetColorStroke(BaseColor.Black);

            // 362 is the baseline start; the first row is drawn at 352, just above the first ruled
            // line at 350.
            _posY = 362;
        }

        /// <summary>
        /// Only items with no TipoDespesa go here; expense items are listed on the separate
        /// expenses form.
        /// </summary>
        void ProcedimentosGuiaInternacao(GuiaInternacao guiaInternacao, byte[] logoConvenio)
        {
            // Items with TipoDespesa == null are listed here; the rest go to the expenses form.
            // Each item therefore appears on exactly one of the two forms.
            var procedimentosGuiaInternacao = guiaInternacao.Procedimentos.Where(x => x.TipoDespesa == null);
            var numLinha = 0;
            foreach (var procedimentoGuiaInternacao in procedimentosGuiaInternacao)
            {
                numLinha++;
                // Each page holds 16 rows. The 17th item closes the current page with its footer,
                // starts a new page and redraws the header; the header resets _posY to 362.
                if (numLinha >= 17)
                {
                    RodapeGuiaInternacao(guiaInternacao);
                    _doc.NewPage();
                    CabecalhoGuiaInternacao(guiaInternacao, logoConvenio);
                    // The item that triggered the break becomes row 1 of the new page. Example:
                    // the 17th item prints as "1 -" at y 352 on page 2.
                    numLinha = 1;
                }

                // First row example: 362 - 10 = 352, two points above the first ruled line at 350.
                // The 16th row lands at 202, just above the last line at 200.
                _posY -= 10;

                _cb.BeginText();
                _cb.SetColorStroke(BaseColor.Black);
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 5);
                _cb.SetTextMatrix(35, _posY);
                // The row number is set at 5 points at x 35, left of the table column that begins
                // at 40. Values start 5 points to the right of each ruled segment.
                _cb.ShowText(numLinha.ToString() + " -");
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                _cb.SetTextMatrix(45, _posY);
                // On this form Procedimento and its TabelaProcedimento are dereferenced directly,
                // so every non-expense item must carry them. The expenses rows use ?. instead.
                _cb.ShowText(procedimentoGuiaInternacao.Procedimento.TabelaProcedimento.Codigo.ToString());
                _cb.SetTextMatrix(85, _posY);
                _cb.ShowText(procedimentoGuiaInternacao.Procedimento.Codigo);
                _cb.SetTextMatrix(155, _posY);
                // The description is truncated to 90 characters so it stays inside the description
                // column that ends at x 460.
                _cb.ShowText(procedimentoGuiaInternacao.Procedimento.Descricao.Truncate(90));
                _cb.SetTextMatrix(475, _posY);
                // CurrentCulture means any decimal or grouping separator follows the thread
                // culture.
                _cb.ShowText(procedimentoGuiaInternacao.QuantidadeSolicitada.ToString(CultureInfo.CurrentCulture));
                _cb.SetTextMatrix(525, _posY);
                _cb.ShowText(procedimentoGuiaInternacao.QuantidadeAutorizada.ToString(CultureInfo.CurrentCulture));
                _cb.EndText();
            }
        }

        /// <summary>
        /// Draws the authorisation and signature block at fixed coordinates under the procedure
        /// area. It must run once per admission page, including the last.
        /// </summary>
        void RodapeGuiaInternacao(GuiaInternacao guiaInternacao)
        {
            _cb.SetColorFill(BaseColor.LightGray);
            // The authorisation bar at y 180 to 190 sits just under the procedure box, which ends
            // at 195. Everything in this footer is at fixed y values, so it prints in the same
            // place on every portrait page.
            _cb.MoveTo(30, 180); _cb.LineTo(570, 180); _cb.LineTo(570, 190); _cb.LineTo(30, 190); _cb.Fill();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 183);
            _cb.ShowText("Dados da Autorização");
            _cb.EndText();

            _cb.MoveTo(30, 150); _cb.LineTo(180, 150); _cb.LineTo(180, 175); _cb.LineTo(30, 175); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 168);
            _cb.ShowText("39 - Data Provável da Admissão Hospitalar");
            _cb.EndText();

            _cb.MoveTo(190, 150); _cb.LineTo(320, 150); _cb.LineTo(320, 175); _cb.LineTo(190, 175); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(195, 168);
            _cb.ShowText("40 - Qtde. Diárias Autorizadas");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(200, 155);
            // Printed as is, so a zero count shows "0" and not a blank.
            _cb.ShowText(guiaInternacao.QuantidadeDiariaAutorizada.ToString());
            _cb.EndText();

            _cb.MoveTo(330, 150); _cb.LineTo(460, 150); _cb.LineTo(460, 175); _cb.LineTo(330, 175); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(335, 168);
            _cb.ShowText("41 - Tipo da Acomodação Autorizada");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(340, 155);
            // TipoAcomodacaoAutorizada is nullable. ?. turns a missing value into null, and ??
            // prints nothing.
            _cb.ShowText(guiaInternacao.TipoAcomodacaoAutorizada?.GetDescription() ?? "");
            _cb.EndText();

            _cb.MoveTo(30, 120); _cb.LineTo(180, 120); _cb.LineTo(180, 145); _cb.LineTo(30, 145); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 138);
            _cb.ShowText("42 - Cód. na Operadora  / CNPJ autorizado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 125);
            // These authorised-hospital fields are filled from the requesting contractor, and only
            // when no Atendimento is set.
            _cb.ShowText(guiaInternacao.Atendimento != null ? string.Empty : guiaInternacao.ContratadoConvenioSolicitante.CodigoNaOperadora ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(190, 120); _cb.LineTo(460, 120); _cb.LineTo(460, 145); _cb.LineTo(190, 145); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(195, 138);
            _cb.ShowText("43 - Nome do Hospital / Local Autorizado");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(200, 125);
            _cb.ShowText(guiaInternacao.Atendimento != null ? string.Empty : guiaInternacao.ContratadoConvenioSolicitante.Contratado.Nome ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(470, 120); _cb.LineTo(570, 120); _cb.LineTo(570, 145); _cb.LineTo(470, 145); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(475, 138);
            _cb.ShowText("44 - Código CNES");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(480, 125);
            _cb.ShowText(guiaInternacao.Atendimento != null ? string.Empty : guiaInternacao.ContratadoConvenioSolicitante.Contratado.Cnes ?? string.Empty);
            _cb.EndText();

            _cb.SetColorFill(BaseColor.LightGray);
            // Grey box for field 45, from y 65 to 115. Only its label is drawn.
            _cb.Rectangle(30, 65, 540, 50); _cb.ClosePathFillStroke();

            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 108);
            _cb.ShowText("45 – Observação / Justificativa");
            _cb.EndText();
            _ct.Go();

            // The bottom row of four boxes, y 35 to 60, gets labels only. Apart from the date of
            // field 46 the boxes stay empty.
            _cb.MoveTo(30, 35); _cb.LineTo(150, 35); _cb.LineTo(150, 60); _cb.LineTo(30, 60); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(35, 53);
            _cb.ShowText("46 - Data da Solicitação");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(40, 40);
            // DataSolicitacao is read without ?., so it is always present. It prints in the
            // culture's short date pattern.
            _cb.ShowText(guiaInternacao.DataSolicitacao.ToString("d"));
            _cb.EndText();

            _cb.MoveTo(160, 35); _cb.LineTo(290, 35); _cb.LineTo(290, 60); _cb.LineTo(160, 60); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(165, 53);
            _cb.ShowText("47 - Ass. Profissional Solicitante");
            _cb.EndText();

            _cb.MoveTo(300, 35); _cb.LineTo(430, 35); _cb.LineTo(430, 60); _cb.LineTo(300, 60); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(305, 53);
            _cb.ShowText("48 - Ass. Beneficiário / Responsável");
            _cb.EndText();

            _cb.MoveTo(440, 35); _cb.LineTo(570, 35); _cb.LineTo(570, 60); _cb.LineTo(440, 60); _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(445, 53);
            _cb.ShowText("49 - Ass. Responsável Autorização");
            _cb.EndText();
        }

        /// <summary>
        /// Lays out the expenses header from the top down. It resets _posYInicioAtual to 0 so that
        /// NovaLinha starts again at 512, and leaves it at the column-title baseline that
        /// DespesasGuiaDespesa counts down from.
        /// </summary>
        void CabecalhoGuiaDespesa(GuiaInternacao guiaInternacao)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            // The landscape page is about 842 points wide, so x 650 and 735 put the provider guide
            // number near the right edge, at the top.
            _cb.SetTextMatrix(650, 578);
            _cb.ShowText("2- Nº Guia no Prestador");

            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            _cb.SetTextMatrix(735, 576);
            // NumeroGuiaPrestador is truncated to 14 characters to fit beside its label on the
            // landscape page.
            _cb.ShowText(guiaInternacao.NumeroGuiaPrestador.Truncate(14));

            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            // The title is centred by eye at x 325 on the 842-point width, below the guide number
            // line.
            _cb.SetTextMatrix(325, 565);
            _cb.ShowText("GUIA DE OUTRAS DESPESAS");
            _cb.EndText();

            // Needed on every page: after a page break RodapeGuiaDespesa has left _posYInicioAtual
            // at 13. Without this reset NovaLinha would move the first row to 13 - 21 = -8, below
            // the page.
            _posYInicioAtual = 0;

            // Worked trace of the cursor: NovaLinha gives 512 for the first row of fields. The
            // first NovoHeader draws its bar at 502 and leaves 481 for the contractor row. The
            // second bar is at 471 and leaves 450, and the +12 below brings the column titles to
            // 462.
            NovaLinha();
            NovoCampo(120, "1 - Registro ANS", guiaInternacao.ContratadoConvenioSolicitante.Convenio.RegistroAns);
            NovoCampo(180, "2 - Número da Guia Principal", guiaInternacao.NumeroGuiaOperadora ?? "");

            NovoHeader("Dados do Contratado Executante");
            // The three widths plus two 5-point gaps span x 10 to 830 (150 + 560 + 100 + 10 =
            // 820), matching the frame width. All three values are empty strings, so only the
            // boxes and labels show.
            NovoCampo(150, "3 - Código na Operadora", "");
            NovoCampo(560, "4 - Nome do Contratado", "");
            NovoCampo(100, "5 - Código CNES", "");

            NovoHeader("Código de Despesas Realizadas CD = 1-Gases Medicinais  2-Medicamentos  3-Materiais  5-Diárias  7-Taxas e aluguéis  8-OPME");

            // Moves back up 12 points from where NovoHeader left off to place the column titles
            // just under the header bar.
            _posYInicioAtual += 12;

            // Each title starts at the same x as the ruled segment of its column drawn below, from
            // "6-CD" at 15 to "16-Descrição" at 415.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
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

            // With titles at 462 the first line is at 448 and the 38th at 459 - 418 = 41, just
            // above the frame bottom at 35.
            var posYLinha = _posYInicioAtual - 3;
            // Draws 38 ruled lines, 11 points apart, one for each expense row a page can hold;
            // this count must match the 38-row limit in DespesasGuiaDespesa.
            for (var i = 0; i <= 37; i++)
            {
                posYLinha -= 11;

                _cb.SetColorStroke(BaseColor.Gray);
                // Each MoveTo/LineTo pair rules one column segment. The gaps between segments
                // separate the columns visually.
                _cb.MoveTo(15, posYLinha); _cb.LineTo(30, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(40, posYLinha); _cb.LineTo(75, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(85, posYLinha); _cb.LineTo(115, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(125, posYLinha); _cb.LineTo(150, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(160, posYLinha); _cb.LineTo(180, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(190, posYLinha); _cb.LineTo(230, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(240, posYLinha); _cb.LineTo(255, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(265, posYLinha); _cb.LineTo(305, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(315, posYLinha); _cb.LineTo(355, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(365, posYLinha); _cb.LineTo(405, posYLinha); _cb.ClosePathStroke();
                _cb.MoveTo(415, posYLinha); _cb.LineTo(825, posYLinha); _cb.ClosePathStroke();
            }
            _cb.SetColorStroke(BaseColor.Black);
            // The outer frame spans x 10 to 830 and y 35 to 468, around the whole body of the
            // expenses page.
            _cb.Rectangle(10, 35, 820, 433); _cb.Stroke();
        }

        void DespesasGuiaDespesa(GuiaInternacao guiaInternacao)
        {
            // Starts at the column-title baseline, 462 on every page, so the first row is drawn at
            // 451, three points above the first ruled line at 448.
            _posY = _posYInicioAtual;

            // numLinha starts at -1 so that the first item becomes row 0; rows 0 to 37 fit on one
            // page, and the 39th item starts a new page.
            var numLinha = -1;
            // Items with a TipoDespesa, the complement of the portrait list. GerarPdf calls this
            // only when at least one exists.
            var procedimentosGuiaInternacao = guiaInternacao.Procedimentos.Where(x => x.TipoDespesa != null);
            foreach (var procedimentoGuiaInternacao in procedimentosGuiaInternacao)
            {
                numLinha++;
                if (numLinha >= 38)
                {
                    numLinha = 0;
                    // _posY is reset here, but CabecalhoGuiaDespesa recomputes _posYInicioAtual;
                    // since the layout is the same on every page, the value comes out the same.
                    _posY = _posYInicioAtual;
                    // RodapeGuiaDespesa overwrites _posYInicioAtual with 13. The reset of _posY
                    // above must therefore come before this call, or the next rows would start at
                    // 2.
                    RodapeGuiaDespesa();
                    _doc.NewPage();
                    CabecalhoGuiaDespesa(guiaInternacao);
                }

                // Each row is 11 points below the previous one, matching the spacing of the ruled
                // lines drawn in the header.
                _posY -= 11;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                _cb.SetTextMatrix(15, _posY);
                // TipoDespesa is not null for these items, so Value is always available. The "D"
                // format prints it as a plain integer, read against the CD legend in the header
                // bar.
                _cb.ShowText(procedimentoGuiaInternacao.TipoDespesa.Value.ToString("D"));
                _cb.SetTextMatrix(40, _posY);
                // Date, start time and end time columns are printed as empty strings for every
                // row.
                _cb.ShowText("");
                _cb.SetTextMatrix(85, _posY);
                _cb.ShowText("");
                _cb.SetTextMatrix(125, _posY);
                _cb.ShowText("");
                _cb.SetTextMatrix(160, _posY);
                // Procedimento is optional for expense items; when it is null, the table code,
                // item code and description are printed blank.
                _cb.ShowText(procedimentoGuiaInternacao.Procedimento?.TabelaProcedimento.Codigo.ToString("D") ?? string.Empty);
                _cb.SetTextMatrix(190, _posY);
                _cb.ShowText(procedimentoGuiaInternacao.Procedimento?.Codigo ?? string.Empty);
                _cb.SetTextMatrix(240, _posY);
                // Quantity is formatted with the current culture, like the portrait form.
                _cb.ShowText(procedimentoGuiaInternacao.QuantidadeSolicitada.ToString(CultureInfo.CurrentCulture));
                _cb.SetTextMatrix(315, _posY);
                // Unit and total value columns are printed blank for every row.
                _cb.ShowText(string.Empty);
                _cb.SetTextMatrix(365, _posY);
                _cb.ShowText(string.Empty);
                _cb.SetTextMatrix(415, _posY);
                // The description is truncated to 109 characters to fit the wide description
                // column that ends at x 825.
                _cb.ShowText(procedimentoGuiaInternacao.Procedimento?.Descricao.Truncate(109) ?? string.Empty);
                _cb.EndText();
            }
        }

        void RodapeGuiaDespesa()
        {
            // The totals row sits at the bottom margin, y 13; seven fields of 113 plus 5-point
            // gaps run from x 10 to about 831.
            _posYInicioAtual = 13;
            // Seven boxes 18 high run from y 13 to 31, below the frame bottom at 35. They start at
            // x 10 because the last NovoHeader of the page header left _posXFimObjectoAnterior at
            // 0.
            NovoCampo(113, "17 - Total Gases Medicinais R$", "");
            NovoCampo(113, "18 - Total Medicamentos R$", "");
            NovoCampo(113, "19 - Total Materiais R$", "");
            NovoCampo(113, "20 - Total Diárias R$", "");
            NovoCampo(113, "21 - Total Taxas e Aluguéis R$", "");
            NovoCampo(113, "22 - Total OPME R$", "");
            NovoCampo(113, "23 - Total Geral R$", "");
        }

        /// <summary>
        /// Starts a new row of fields. The first call places it at y 512, and each later call moves
        /// down 21 points; the x cursor is reset so the next field starts at the left margin.
        /// </summary>
        void NovaLinha()
        {
            // Zero serves as the "first row on this page" marker, so callers must reset the cursor
            // to 0 before the first row. Example: successive calls give 512, 491, 470.
            if (_posYInicioAtual == 0)
                _posYInicioAtual = 512;
            else
                _posYInicioAtual -= 21;
            // Resetting the x cursor makes the next NovoCampo start at x 10 and not continue after
            // the previous row's last field.
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a boxed field that is tamanho wide and 18 high, with the title at the top and the
        /// value below it. Fields follow each other with a 5-point gap, and the first field in a
        /// row starts at x 10.
        /// </summary>
        void NovoCampo(int tamanho, string titulo, string valor)
        {
            int posX;
            // Example: a 120-wide field at the start of a row spans 10 to 130, and the next field
            // begins at 135.
            if (_posXFimObjectoAnterior == 0)
                posX = 10;
            else
                posX = _posXFimObjectoAnterior + 5;

            // The rectangle's lower-left corner is at (posX, _posYInicioAtual), so the cursor
            // marks the field's bottom edge. The box reaches 18 points above it.
            _cb.Rectangle(posX, _posYInicioAtual, tamanho, 18);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            // The 5-point title sits 13 points above the bottom edge, indented 3. The 7-point
            // value sits 3 points above it, indented 10. Both stay inside the 18-point box.
            _cb.SetTextMatrix(posX + 3, _posYInicioAtual + 13);
            _cb.ShowText(titulo);
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, _posYInicioAtual + 3);
            _cb.ShowText(valor);
            _cb.EndText();

            // Records the right edge of this field so the next NovoCampo call on the same row is
            // placed after it.
            _posXFimObjectoAnterior = posX + tamanho;
        }

        /// <summary>
        /// Draws a 7-point grey bar across the full width, then moves down 21 points and resets the
        /// x cursor so the fields that follow start a fresh row beneath it.
        /// </summary>
        void NovoHeader(string titulo)
        {
            // Fields on the row above sit with their bottom edge at the old cursor. The bar runs
            // from 10 below to 3 below it, leaving a 3-point gap.
            _posYInicioAtual -= 10;
            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(10, _posYInicioAtual, 820, 7);
            _cb.Fill();
            _cb.SetColorFill(BaseColor.Black);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            // The 5-point title is set 2 points above the bar's lower edge so it fits inside the
            // 7-point strip.
            _cb.SetTextMatrix(13, _posYInicioAtual + 2);
            _cb.ShowText(titulo);
            _cb.EndText();

            // The next row's bottom lands 21 below the bar's bottom, so its 18-point boxes end 3
            // points under the bar. Example: bar at 502 gives the next row at 481, with boxes up
            // to 499.
            _posYInicioAtual -= 21;
            _posXFimObjectoAnterior = 0;
        }
    }
}
