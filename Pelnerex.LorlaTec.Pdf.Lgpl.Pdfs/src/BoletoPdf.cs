/*
 * Renders one bank payment slip (boleto) into an in-memory A4 PDF with iTextSharp, drawing
 * everything at fixed coordinates on the direct content canvas. The constructor opens the
 * document, writer and canvas. GerarPdf then runs Report, closes the document and hands back the
 * stream's bytes. Report draws the header through Cabecalho and prints the invoice messages
 * downward from y=700, starting a new page with a fresh header whenever space runs out. It then
 * draws the receipt strip, the cut line and the compensation slip, with bank logo, digitable line,
 * instructions, payer data and an interleaved 2 of 5 barcode. All drawing shares _cb and _ct, so a
 * fill colour set in one step carries into the steps that follow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.LorlaTec.Dominio.Entidades;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Document = iTextSharp.text.Document;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;

// ReSharper disable once CheckNamespace
namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Classe de criação dos boletos em pdf.
    /// </summary>
    internal class BoletoPdf
    {
        /// <summary>
        /// Opened in the constructor and closed by GerarPdf once rendering succeeds; the class has
        /// no path that opens it again.
        /// </summary>
        private readonly Document _doc;
        /// <summary>
        /// Receives the writer's output; GerarPdf reads it with ToArray on both the success and the
        /// failure path.
        /// </summary>
        private readonly MemoryStream _output;
        /// <summary>
        /// Canvas for all absolute drawing; coordinates are PDF points measured from the
        /// bottom-left corner of the page, so larger y values sit higher on the sheet.
        /// </summary>
        private readonly PdfContentByte _cb;
        /// <summary>
        /// Collects the message and inner exception text of failures caught in GerarPdf.
        /// </summary>
        private readonly IList<string> _mensagens;
        /// <summary>
        /// Draws right-aligned values through SetSimpleColumn(phrase, llx, lly, urx, ury, leading,
        /// alignment), where the larger of the two y values is the top edge. For (0, 378, 120, 50,
        /// 15, right), the text is right-aligned against x=120, roughly one leading (15 pt) below
        /// y=378.
        /// </summary>
        private readonly ColumnText _ct;

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public BoletoPdf()
        {
            _mensagens = new List<string>();
            // A4 page with margins left 30, right 30, top 50, bottom 30; the direct-content
            // drawing below uses absolute coordinates and is not moved by these margins.
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            // Binding the writer to the document and stream must happen before Open, or nothing is
            // written to _output.
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Boleto");
            _doc.AddAuthor("Pelnerex Tecnologia");
            // The document must be open before DirectContent can be drawn on, which is why the
            // canvas is fetched after this call.
            _doc.Open();
            _cb = writer.DirectContent;
            // Sets the 0.5 pt width used by every divider and rule drawn later with
            // ClosePathStroke.
            _cb.SetLineWidth(0.5f);
            _ct = new ColumnText(_cb);
        }

        /// <summary>
        /// Gera o pdf do boleto.
        /// </summary>
        /// <param name="convenio">Dados do convenio.</param>
        /// <param name="cedente">Dados do cedente.</param>
        /// <param name="sacado">Dados do sacado.</param>
        /// <param name="boleto">O boleto.</param>
        /// <param name="mensagensFatura">Mensagens da fatura.</param>
        /// <param name="mensagensBoleto">Mensagens do boleto.</param>
        /// <param name="pdfByteArray">Retorna o pdf em array de bytes.</param>
        /// <returns>True/False</returns>
        public bool GerarPdf(Convenio convenio, DadosCedente cedente, DadosSacado sacado, DadosBoleto boleto, List<MensagensBoleto> mensagensFatura, List<MensagensBoleto> mensagensBoleto, out byte[] pdfByteArray)
        {
            // On success the document is closed before reading the stream, so the writer has
            // flushed a complete PDF into _output by the time ToArray runs.
            try
            {
                Report(convenio, cedente, sacado, boleto, mensagensFatura, mensagensBoleto);
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception exc)
            {
                // On failure the document stays open, so the returned bytes are only what the
                // writer had flushed so far; callers must check the boolean result before using
                // the array.
                pdfByteArray = _output.ToArray();
                // Concatenating a null InnerException adds nothing, so in that case the stored
                // text ends with " - ".
                _mensagens.Add(exc.Message + " - " + exc.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Gera o relatório.
        /// </summary>
        private void Report(Convenio convenio, DadosCedente cedente, DadosSacado sacado, DadosBoleto boleto, List<MensagensBoleto> mensagensFatura, List<MensagensBoleto> mensagensBoleto)
        {
            // Base folder for the logo images, read from the current parameter set under the key
            // "ApiMapPath". Cabecalho skips its logos when this is blank, but the bank logo
            // further down is still attempted and falls back to placeholder text.
            var mapPath = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            Cabecalho(mapPath, convenio, cedente, sacado, boleto);

            // y is the baseline cursor for invoice messages; starting at 700 puts the first line
            // at 688, below the header's closing rule at 710.
            var y = 700;
            var contaLinhas = 0;
            foreach (var msg in mensagensFatura)
            {
                contaLinhas++;
                // The cursor is checked before each line is lowered. After 56 lines it stands at
                // 700 - 56*12 = 28, so the 57th line triggers a page break, and a page holds at
                // most 56 messages.
                if (y <= 35)
                {
                    y = 700;
                    // Direct content is not repeated across pages, so each new page gets its
                    // header redrawn right after NewPage.
                    _doc.NewPage();
                    Cabecalho(mapPath, convenio, cedente, sacado, boleto);
                }
                y -= 12;
                _cb.BeginText();
                // Courier is monospaced, 0.6 em per character, so a 100-character line at 8 pt is
                // 480 pt wide and ends at x=530, inside the 565 right edge.
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 8);
                _cb.SetTextMatrix(50, y);
                // The ?? substitutes empty text when the truncated value is null, because ShowText
                // is given no null.
                _cb.ShowText(msg.Mensagem.Truncate(100) ?? string.Empty);
                _cb.EndText();
            }

            // The receipt strip starts at y=380, so a cursor at or below 380 would overlap it and
            // the slip moves to a fresh page with its own header. For example, 26 messages leave
            // y=388 and the slip stays on the same page; 27 leave y=376 and force a new page. With
            // no messages y stays at 700.
            if (y <= 380)
            {
                _doc.NewPage();
                Cabecalho(mapPath, convenio, cedente, sacado, boleto);
            }

            // Light grey fill for the shaded value cells; the colour persists until the black fill
            // set further down.
            _cb.SetRgbColorFill(210, 210, 210);

            //valores
            _cb.MoveTo(400, 287);
            // Each MoveTo, three LineTo and Fill sequence paints a filled rectangle; this one is
            // the 400–565 by 257–287 cell behind the due-date value.
            _cb.LineTo(565, 287);
            _cb.LineTo(565, 257);
            _cb.LineTo(400, 257);
            _cb.Fill();

            // Grey cell behind "(=) VALOR DO DOCUMENTO", between the rules at 217 and 197.
            _cb.MoveTo(400, 217);
            _cb.LineTo(565, 217);
            _cb.LineTo(565, 197);
            _cb.LineTo(400, 197);
            _cb.Fill();

            // Grey cell behind "(=) VALOR COBRADO", between the rule at 117 and the bar at 97.
            _cb.MoveTo(400, 117);
            _cb.LineTo(565, 117);
            _cb.LineTo(565, 97);
            _cb.LineTo(400, 97);
            _cb.Fill();

            //box cabeçalho campos
            _cb.MoveTo(127, 380);
            // Grey cell behind the document value in the receipt strip, spanning the dividers at
            // 127 and 224.
            _cb.LineTo(224, 380);
            _cb.LineTo(224, 360);
            _cb.LineTo(127, 360);
            _cb.Fill();

            _cb.SetRgbColorFill(0, 0, 0);
            // A 1 pt black bar forms the top edge of the receipt strip; switching the fill to
            // black also makes every later text on this canvas black.
            _cb.MoveTo(30, 381);
            _cb.LineTo(565, 381);
            _cb.LineTo(565, 380);
            _cb.LineTo(30, 380);
            _cb.Fill();

            // código doc
            _cb.BeginText();
            // Field captions share one style: Helvetica bold at 5 pt, placed 6 pt below the rule
            // that opens their cell.
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 374);
            _cb.ShowText("CÓDIGO DO DOCUMENTO");
            _cb.EndText();

            // Right-aligned against x=120, just left of the divider at 127; with top 378 and
            // leading 15, the baseline lands near 363, level with the other values in this strip.
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.NumeroDocumento ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 378, 120, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(127, 380);
            _cb.LineTo(127, 360);
            // A two-point path stroked with ClosePathStroke draws a single vertical divider in the
            // 0.5 pt line width.
            _cb.ClosePathStroke();

            // valor doc
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(132, 374);
            _cb.ShowText("VALOR DO DOCUMENTO");
            _cb.EndText();

            // Right edge 220 keeps the value inside the grey cell that ends at the divider at 224.
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.ValorDocumento ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 378, 220, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(224, 380);
            _cb.LineTo(224, 360);
            _cb.ClosePathStroke();

            // vencimento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(229, 374);
            _cb.ShowText("VENCIMENTO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(245, 363);
            // The due date arrives already formatted as a string and is printed as given.
            _cb.ShowText(boleto.DataVencimento ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(311, 380);
            _cb.LineTo(311, 360);
            _cb.ClosePathStroke();

            //carteira
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(316, 374);
            _cb.ShowText("CARTEIRA");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(318, 363);
            // Carteira is cut to 20 characters so it fits between the dividers at 311 and 458.
            _cb.ShowText(boleto.Carteira.Truncate(20) ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(458, 380);
            _cb.LineTo(458, 360);
            _cb.ClosePathStroke();

            //código cedente
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(463, 374);
            _cb.ShowText("CÓDIGO DO CEDENTE");
            _cb.EndText();

            // This value aligns to x=560, near the page's right edge at 565, because the last cell
            // has no divider on its right.
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.CodigoCedente ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 378, 560, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            //box autêntica
            _cb.MoveTo(30, 360);
            // This rule at 360 closes the receipt strip; the caption that follows marks the space
            // below it.
            _cb.LineTo(565, 360);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 6);
            _cb.SetTextMatrix(390, 352);
            _cb.ShowText("AUTENTICAÇÃO MECÂNICA");
            _cb.EndText();

            // Simulando corte
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 13);
            _cb.SetTextMatrix(30, 325);
            _cb.ShowText("....................................................................................................................................................");
            _cb.EndText();

            try
            {
                // The first three characters of CodigoFebraban choose the bank logo file
                // mapPath/Boletos/<code>.jpg. A null or shorter code throws here, and that is
                // handled by the same catch as a missing file.
                var codbanco = boleto.CodigoFebraban.Substring(0, 3);
                var jpg = Image.GetInstance(mapPath + "/Boletos/" + codbanco + ".jpg");
                // Scaled to half size, with its bottom-left corner at (25, 288), just above the
                // rule at 287.
                jpg.ScalePercent(50f);
                jpg.SetAbsolutePosition(25, 288);
                _cb.AddImage(jpg);
            }
            catch (Exception)
            {
                // Any failure while loading or placing the logo is replaced by the "Logo Banco"
                // text instead of aborting the slip.
                _cb.SetRgbColorFill(0, 0, 0);

                // Cod do banco
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
                _cb.SetTextMatrix(35, 292);
                _cb.ShowText("Logo Banco");
                _cb.EndText();
            }

            //Cod do Banco
            _cb.MoveTo(105, 305);
            _cb.LineTo(105, 287);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 13);
            _cb.SetTextMatrix(113, 292);
            // The full code string is printed between the dividers at 105 and 155, whatever its
            // length.
            _cb.ShowText(boleto.CodigoFebraban ?? string.Empty);
            _cb.EndText();

            //Linha Digitável
            _cb.MoveTo(155, 305);
            _cb.LineTo(155, 287);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 13);
            _cb.SetTextMatrix(165, 292);
            // The five blocks of the digitable line are joined with three spaces each; null blocks
            // concatenate as empty text.
            _cb.ShowText(boleto.Bloco1 + "   " + boleto.Bloco2 + "   " + boleto.Bloco3 + "   " + boleto.Bloco4 + "   " + boleto.Bloco5);
            _cb.EndText();

            //box local de pagamento
            _cb.MoveTo(30, 287);
            _cb.LineTo(565, 287);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 281);
            _cb.ShowText("LOCAL DE PAGAMENTO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(35, 270);
            _cb.ShowText(boleto.LocalPagamento.Truncate(70) ?? string.Empty);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 281);
            _cb.ShowText("VENCIMENTO");
            _cb.EndText();

            // The due date is right-aligned against 555 inside the grey cell from 400 to 565,
            // below its caption at 281.
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.DataVencimento ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 12, Font.BOLD))), 0, 280, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            //box cedente
            _cb.MoveTo(30, 257);
            _cb.LineTo(565, 257);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 251);
            _cb.ShowText("CEDENTE");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(35, 240);
            _cb.ShowText(cedente.Nome.Truncate(70) ?? string.Empty);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 251);
            _cb.ShowText("AGÊNCIA / CÓD. CEDENTE");
            _cb.EndText();

            // The concatenation is never null, so unlike the other values it needs no ?? guard;
            // null parts simply vanish, leaving " / ".
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.Agencia + " / " + boleto.CodigoCedente, FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.BOLD))), 0, 255, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            //box data doc
            _cb.MoveTo(30, 237);
            _cb.LineTo(565, 237);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 231);
            _cb.ShowText("DATA DO DOCUMENTO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(55, 220);
            _cb.ShowText(boleto.DataDocumento ?? string.Empty);
            _cb.EndText();

            // This divider at 115 spans only the 237–217 row, separating the document date from
            // the document number.
            _cb.MoveTo(115, 237);
            _cb.LineTo(115, 217);
            _cb.ClosePathStroke();

            //num documento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(120, 231);
            _cb.ShowText("NÚMERO DO DOCUMENTO");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.NumeroDocumento ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 8, Font.BOLD))), 0, 235, 220, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(225, 237);
            // The divider at 225 spans two rows, 237 to 197, so it also separates CARTEIRA and
            // ESPÉCIE from QUANTIDADE below.
            _cb.LineTo(225, 197);
            _cb.ClosePathStroke();

            //espécie doc
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(230, 231);
            _cb.ShowText("ESPÉCIE DOC.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(240, 220);
            _cb.ShowText(boleto.EspecieDocumento ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(275, 237);
            _cb.LineTo(275, 217);
            _cb.ClosePathStroke();

            //aceite
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(280, 231);
            _cb.ShowText("ACEITE");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(290, 220);
            _cb.ShowText(boleto.Aceite.Truncate(3) ?? string.Empty);
            _cb.EndText();

            _cb.MoveTo(315, 237);
            // The divider at 315 stops at 212; together with the short segment at 203–197 it
            // leaves a gap where the "X" at (313, 205) sits between QUANTIDADE and VALOR.
            _cb.LineTo(315, 212);
            _cb.ClosePathStroke();

            //data processamento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(320, 231);
            _cb.ShowText("DATA PROCESSAMENTO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(340, 220);
            _cb.ShowText(boleto.DataProcessamento ?? string.Empty);
            _cb.EndText();

            //nosso número
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 231);
            _cb.ShowText("NOSSO NÚMERO");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.NossoNumero ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.BOLD))), 0, 235, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            //box carteira
            _cb.MoveTo(30, 217);
            _cb.LineTo(565, 217);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 211);
            _cb.ShowText("CARTEIRA");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(35, 200);
            // When CVT has text it is prefixed with a hyphen: CVT "12" and Carteira "RG" print
            // "12-RG". The result is cut to 25 characters.
            _cb.ShowText(((string.IsNullOrWhiteSpace(sacado.CVT)? boleto.Carteira: sacado.CVT + "-" + boleto.Carteira).Truncate(25) ?? string.Empty));
            _cb.EndText();

            _cb.MoveTo(175, 217);
            _cb.LineTo(175, 197);
            _cb.ClosePathStroke();

            //espécie
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(180, 211);
            _cb.ShowText("ESPÉCIE");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(195, 200);
            // The species is fixed to the currency symbol and does not come from the slip data.
            _cb.ShowText("R$");
            _cb.EndText();

            //quantidade
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(230, 211);
            _cb.ShowText("QUANTIDADE");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 6);
            _cb.SetTextMatrix(313, 205);
            _cb.ShowText("X");
            _cb.EndText();

            _cb.MoveTo(315, 203);
            _cb.LineTo(315, 197);
            _cb.ClosePathStroke();

            //valor
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(320, 211);
            _cb.ShowText("VALOR");
            _cb.EndText();

            //valor do doc
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 211);
            _cb.ShowText("(=) VALOR DO DOCUMENTO");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.ValorDocumento ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 215, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            //box instrucoes
            _cb.MoveTo(30, 197);
            _cb.LineTo(565, 197);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 191);
            _cb.ShowText("INSTRUÇÕES");
            _cb.EndText();

            // The instructions restart the cursor at 188, below the caption at 191. Seven lines
            // reach baselines 176 down to 104, just above the bar at 96–97.
            y = 188;
            contaLinhas = 0;
            foreach (var msg in mensagensBoleto)
            {
                contaLinhas++;
                // Messages after the seventh are skipped with continue, so the loop still walks
                // the whole list but draws nothing more.
                if (contaLinhas > 7)
                    continue;

                y -= 12;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
                _cb.SetTextMatrix(35, y);
                // Instruction lines are capped at 70 characters, compared with 100 for the Courier
                // invoice lines above.
                _cb.ShowText(msg.Mensagem.Truncate(70) ?? string.Empty);
                _cb.EndText();
            }

            //desconto / abatimento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 191);
            _cb.ShowText("(-) DESCONTO / ABATIMENTO");
            _cb.EndText();

            // The right-hand value column uses 20 pt rows with rules at 177, 157, 137 and 117.
            // Each value's column top sits 2 pt below its row's upper line, and all amounts are
            // printed as the strings supplied, with no arithmetic done here.
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.Desconto ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 195, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(400, 177);
            _cb.LineTo(565, 177);
            _cb.ClosePathStroke();

            //outra dedução
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 171);
            _cb.ShowText("(-) OUTRAS / DEDUÇÕES");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.OutraDeducao ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 175, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(400, 157);
            _cb.LineTo(565, 157);
            _cb.ClosePathStroke();

            //mora / multa
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 151);
            _cb.ShowText("(+) MORA / MULTA");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.Multa ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 155, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(400, 137);
            _cb.LineTo(565, 137);
            _cb.ClosePathStroke();

            //outros acréscimos
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 131);
            _cb.ShowText("(+) OUTROS ACRÉSCIMOS");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.Acrescimo ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 135, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(400, 117);
            _cb.LineTo(565, 117);
            _cb.ClosePathStroke();

            // valor cobrado
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(402, 111);
            _cb.ShowText("(=) VALOR COBRADO");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.ValorCobrado ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 115, 555, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            // A 1 pt bar at 96–97 closes the slip body; it is black because the fill was set to
            // black earlier on this path.
            _cb.MoveTo(30, 97);
            _cb.LineTo(565, 97);
            _cb.LineTo(565, 96);
            _cb.LineTo(30, 96);
            _cb.Fill();

            //box sacado
            _cb.MoveTo(400, 287);
            // The vertical rule at x=400 runs from 287 to 97, separating the left-hand fields from
            // the value column.
            _cb.LineTo(400, 97);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 90);
            _cb.ShowText("SACADO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(80, 88);
            _cb.ShowText(sacado.Nome.Truncate(55) ?? string.Empty);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(330, 88);
            // Eleven characters select the CPF mask; every other length uses the CNPJ mask. The
            // number goes through an integer, and the zero placeholders restore leading zeros:
            // "01234567890" becomes 1234567890, printed as "012.345.678-90". Non-digit text makes
            // ToUInt64 throw, and the exception reaches GerarPdf, which returns false.
            if (sacado.CPFCNPJ.Length == 11)
                _cb.ShowText("CPF: " + Convert.ToUInt64(sacado.CPFCNPJ).ToString(@"000\.000\.000\-00"));
            else
                _cb.ShowText("CNPJ: " + Convert.ToUInt64(sacado.CPFCNPJ).ToString(@"00\.000\.000\/0000\-00"));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(80, 80);
            // The payer's address and district share one line; null parts concatenate as empty
            // text.
            _cb.ShowText(sacado.Endereco + " " + sacado.Bairro);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(80, 72);
            // Second address line: postal code, city and state, separated as shown.
            _cb.ShowText(sacado.Cep + " " + sacado.Municipio + " - " + sacado.UF);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(31, 63);
            _cb.ShowText("SACADOR / AVALISTA");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(490, 63);
            _cb.ShowText("CÓDIGO DE BAIXA");
            _cb.EndText();

            _cb.MoveTo(30, 62);
            _cb.LineTo(565, 62);
            _cb.LineTo(565, 61);
            _cb.LineTo(30, 61);
            // A 1 pt bar at 61–62 under the SACADOR / AVALISTA and CÓDIGO DE BAIXA captions.
            _cb.Fill();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(385, 55);
            _cb.ShowText("AUTENTICAÇÃO MECÂNICA");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(473, 53);
            _cb.ShowText("Ficha de Compensação");
            _cb.EndText();

            //código de barras do boleto
            if (boleto.CodigoBarras?.Length == 44)
            {
                // Interleaved 2 of 5 encodes digits in pairs, and 44 is even. GenerateChecksum
                // false encodes exactly the given digits, an empty AltText hides the
                // human-readable line, and X=1 sets a 1 pt narrow bar with 35 pt bar height.
                var barcode = new BarcodeInter25
                {
                    GenerateChecksum = false,
                    Code = boleto.CodigoBarras,
                    AltText = string.Empty,
                    BarHeight = 35,
                    X = 1
                };
                // Rendering the barcode into an Image uses _cb as its template source; null
                // colours mean the default bar and text colours.
                var img = barcode.CreateImageWithBarcode(_cb, null, null);
                img.SetAbsolutePosition(40, 10);
                // The image is added through the document, but its absolute position pins it at
                // (40, 10) on the current page, below the "Ficha de Compensação" text at 53.
                _doc.Add(img);
            }
        }

        /// <summary>
        /// Draws the page header: a coloured band with operator logos and the payee's contact
        /// lines, then the "Recibo do Sacado" heading with payer name and document number, closed
        /// by the rule at 710. Report calls it on the first page and after each NewPage. It leaves
        /// both fill and stroke black, and the invoice messages printed next rely on that.
        /// </summary>
        private void Cabecalho(string mapPath, Convenio convenio, DadosCedente cedente, DadosSacado sacado, DadosBoleto boleto)
        {
            // Coloured band spanning x 30–565 and y 750–815 at the top of the page.
            _cb.SetRgbColorFill(196, 214, 80);
            _cb.MoveTo(30, 750);
            _cb.LineTo(565, 750);
            _cb.LineTo(565, 815);
            _cb.LineTo(30, 815);
            _cb.Fill();

            try
            {
                // A blank mapPath skips the logo silently, with no placeholder; only an exception
                // while loading or placing it shows the placeholder text.
                if (!string.IsNullOrWhiteSpace(mapPath))
                {
                    // The file name is built from convenio.NomeLogo; a missing file or a null
                    // convenio throws and falls into the placeholder branch below.
                    var jpgLogoOperadora = Image.GetInstance(mapPath + "/daldaren" + convenio.NomeLogo + ".png");
                    jpgLogoOperadora.ScalePercent(50f);
                    jpgLogoOperadora.SetAbsolutePosition(40, 758);
                    _cb.AddImage(jpgLogoOperadora);
                }
            }
            catch (Exception)
            {
                // The placeholder switches to black first because the fill is still the band
                // colour at this point.
                _cb.SetRgbColorFill(0, 0, 0);
                // Logo da operadora
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
                _cb.SetTextMatrix(45, 785);
                _cb.ShowText("LOGO OPERADORA");
                _cb.EndText();
            }

            //Logo ANS
            try
            {
                if (!string.IsNullOrWhiteSpace(mapPath))
                {
                    var jpgLogoANS = Image.GetInstance(mapPath + "/ans" + convenio.NomeLogo + ".png");
                    // Second logo at 40 % scale, anchored at (488, 755) on the right side of the
                    // band.
                    jpgLogoANS.ScalePercent(40f);
                    jpgLogoANS.SetAbsolutePosition(488, 755);
                    _cb.AddImage(jpgLogoANS);
                }
            }
            catch (Exception)
            {
                _cb.SetRgbColorFill(0, 0, 0);
                // Logo do ANS
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
                _cb.SetTextMatrix(490, 760);
                _cb.ShowText("LOGO Nº ANS");
                _cb.EndText();
            }

            //Nome do cedente
            _cb.SetRgbColorFill(64, 97, 68);
            // The three payee lines are right-aligned against x=553 with column tops at 815, 804
            // and 793, so their baselines fall roughly 11 pt apart inside the band.
            _ct.SetSimpleColumn(new Phrase(new Chunk((cedente.Nome ?? string.Empty), FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8, 0))), 0, 815, 553, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            // Null address parts concatenate as empty text, leaving only the separators.
            _ct.SetSimpleColumn(new Phrase(new Chunk(cedente.Endereco + " - " + cedente.Bairro + " - Cep: " + cedente.Cep + " - " + cedente.Municipio + "-" + cedente.UF, FontFactory.GetFont(FontFactory.HELVETICA, 8, 0))), 0, 804, 553, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            // The cleaned phone must parse as an unsigned integer or Convert throws and the whole
            // generation fails. The mask puts surplus leading digits into the first group:
            // 1123456789 prints "(11) 2345-6789", while 11987654321 prints "(119) 8765-4321".
            _ct.SetSimpleColumn(new Phrase(new Chunk("Fone: " + Convert.ToUInt64(StringTools.RemoveMascara(cedente.Telefone)).ToString(@"\(00\) 0000-0000") + " - " + convenio.ContatoSac, FontFactory.GetFont(FontFactory.HELVETICA, 8, 0))), 0, 793, 553, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            //Cálculos
            _cb.SetColorStroke(BaseColor.Black);
            // Resets to black after the band colours; the header text below and the invoice
            // messages drawn after Cabecalho returns inherit this fill.
            _cb.SetRgbColorFill(0, 0, 0);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 13);
            _cb.SetTextMatrix(430, 733);
            _cb.ShowText("Recibo do Sacado");
            _cb.EndText();

            _cb.MoveTo(40, 731);
            _cb.LineTo(555, 731);
            _cb.LineTo(555, 730);
            _cb.LineTo(40, 730);
            // A 1 pt bar at 730–731 under the "Recibo do Sacado" heading.
            _cb.Fill();

            _cb.MoveTo(420, 730);
            _cb.LineTo(420, 710);
            // Divider at x=420 between the payer cell and the document number cell.
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(45, 724);
            _cb.ShowText("SACADO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(425, 724);
            _cb.ShowText("NÚMERO DO DOCUMENTO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(50, 713);
            // The payer name is cut to 55 characters so it stays left of the divider at 420.
            _cb.ShowText(sacado.Nome.Truncate(55) ?? string.Empty);
            _cb.EndText();

            // A column top of 728 puts the baseline near 713, level with the payer name drawn at
            // y=713.
            _ct.SetSimpleColumn(new Phrase(new Chunk(boleto.NumeroDocumento ?? string.Empty, FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD))), 0, 728, 550, 50, 15, Element.ALIGN_RIGHT);
            _ct.Go();

            _cb.MoveTo(40, 710);
            _cb.LineTo(555, 710);
            // The closing rule at 710 sits just above y=700, where Report starts the invoice
            // messages.
            _cb.ClosePathStroke();
        }
    }
}
