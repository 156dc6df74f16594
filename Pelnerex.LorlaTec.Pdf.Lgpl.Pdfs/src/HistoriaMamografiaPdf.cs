/*
 * Renders a one-page mammography history form for a single record section and returns it as PDF
 * bytes. GerarPdf creates the document, writer, memory stream, direct content layer and column
 * helper in thread-static fields. Report then draws every label, value, box and circle at fixed
 * absolute coordinates on that layer, and GerarPdf closes the document and copies out the buffer.
 * Report reads answers purely by position in secao.Perguntas, indexes 0 to 19, so the section's
 * question order must match the layout. Yes/no answers are compared with the literal strings
 * "true" and "false", and the two multi-check answers are read by item position.
 */
using System;
using System.IO;

using Pelnerex.LorlaTec.Dominio.Entidades;

using Fenbetec.Dominio.Extensoes;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Holds no instance state; all work runs through the static GerarPdf, which must set the
    /// fields before Report reads them.
    /// </summary>
    internal class HistoriaMamografiaPdf
    {
        /// <summary>
        /// Static state kept per thread, so two forms generated at the same time each use their
        /// own document and stream.
        /// </summary>
        [ThreadStatic] private static Document _doc;
        [ThreadStatic] private static MemoryStream _output;
        /// <summary>
        /// Direct content layer of the writer; every text block, rectangle and circle in Report is
        /// drawn here, with the 0.5-pt line width set in GerarPdf.
        /// </summary>
        [ThreadStatic] private static PdfContentByte _cb;
        /// <summary>
        /// Column helper bound to _cb, reused for each of the three wrapped free-text answers
        /// (indexes 7, 11 and 15).
        /// </summary>
        [ThreadStatic] private static ColumnText _ct;

        /// <summary>
        /// Builds a fresh document, stream and layer on every call, so nothing from an earlier form
        /// on the same thread carries over. Any exception is written to the console and rethrown
        /// with its original stack trace.
        /// </summary>
        public static byte[] GerarPdf(AtendimentoSecaoProntuario secao)
        {
            try
            {
                // A4 is 595 by 842 points with the origin at the bottom left, so Report's y values
                // count up from the bottom edge. The margins (left, right, top, bottom) do not
                // move anything Report draws, because all of its coordinates are absolute.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                // GetInstance binds the writer to the document and the stream and must come before
                // Open. Title and author are added before Open, so they are written into the
                // document information.
                var writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("História Mamografia");
                _doc.AddAuthor("Dratarel Tecnologia");
                _doc.Open();

                // DirectContent comes from the writer, not the document. The 0.5-pt line width
                // stays in effect for every Stroke that Report issues.
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);

                Report(secao);
                // Close writes the remaining PDF structure into the stream, so ToArray must come
                // after it to get complete bytes; MemoryStream.ToArray still works once the stream
                // has been closed.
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
        /// Draws the whole form top to bottom in one pass. Most fields follow one pattern: a bold
        /// 7-pt label, a 9-pt value 16 pt below and 5 pt right of the label, and an 18-pt-high box
        /// whose bottom sits 6 pt under the value. For DUM that gives the label at y 741, the value
        /// at 725 and the box from 719 to 737. Each text run sits between BeginText and EndText
        /// because text operators are valid only inside such a block.
        /// </summary>
        private static void Report(AtendimentoSecaoProntuario secao)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            _cb.SetTextMatrix(20, 800);
            // CriadoEm?.ToString yields null when the creation date is absent, and string
            // concatenation treats that null as empty, so the heading then ends after the dash.
            _cb.ShowText("HISTÓRIA PARA MAMOGRAFIA - " + secao.CriadoEm?.ToString("dd/MM/yyyy"));
            _cb.EndText();

            var nascimento = secao.Beneficiario.DataNascimento;

            // Age is measured against the local clock at the moment of printing, not against the
            // section's creation date.
            var dataAtual = DateTime.Now;

            // Subtracts the years, then takes one off if this year's birthday has not arrived yet.
            // Born 15/03/1980 and printed on 10/03/2024: 2024 - 1980 = 44, the months are equal
            // and 10 < 15, so the age shown is 43; printed on 15/03/2024 it would be 44.
            var idade = dataAtual.Year - nascimento.Year;

            if (dataAtual.Month < nascimento.Month ||
                (dataAtual.Month == nascimento.Month && dataAtual.Day < nascimento.Day))
            {
                idade--;
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            _cb.SetTextMatrix(20, 770);
            _cb.ShowText("NOME: " + secao.Beneficiario.Nome + " - IDADE: " + idade);
            _cb.EndText();

            //DUM
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 741);
            _cb.ShowText("DUM");
            _cb.EndText();

            // Date answers are stored as text. Convert.ToDateTime parses them with the current
            // culture and throws on text it cannot read. A null or blank answer prints as blank.
            var campoDum = !string.IsNullOrWhiteSpace(secao.Perguntas[0].Resposta)
                ? Convert.ToDateTime(secao.Perguntas[0].Resposta).ToString("dd/MM/yyyy")
                : string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(25, 725);
            _cb.ShowText(campoDum);
            _cb.EndText();

            // Rectangle takes the lower-left corner, the width and the height, and only adds a
            // path; Stroke paints its outline.
            _cb.Rectangle(20, 719, 120, 18);
            _cb.Stroke();

            //Menopausa
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(148, 741);
            _cb.ShowText("Menopausa");
            _cb.EndText();

            // Menopausa, Menarca and the count fields print the stored answer text unformatted; a
            // null answer prints blank.
            var campoMenopausa = secao.Perguntas[1].Resposta ?? string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(153, 725);
            _cb.ShowText(campoMenopausa);
            _cb.EndText();

            _cb.Rectangle(148, 719, 120, 18);
            _cb.Stroke();

            //Menarca
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(276, 741);
            _cb.ShowText("Menarca");
            _cb.EndText();

            var campoMenarca = secao.Perguntas[2].Resposta ?? string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(281, 725);
            _cb.ShowText(campoMenarca);
            _cb.EndText();

            _cb.Rectangle(276, 719, 110, 18);
            _cb.Stroke();

            //Usa Hormônio
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 707);
            _cb.ShowText("Usa hormônio");
            _cb.SetTextMatrix(35, 692);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(70, 692);
            _cb.ShowText("Não");
            _cb.EndText();

            // Each Sim/Não pair is two radius-5 circles. When the answer equals "true" (or "false"
            // for the second circle), Fill paints that circle solid and ends its path, so the
            // following Stroke adds nothing. Otherwise Stroke draws an empty outline. Any other
            // value, null included, leaves both circles empty.
            _cb.Circle(25, 694, 5);
            if (secao.Perguntas[3].Resposta == "true")
                _cb.Fill();
            _cb.Stroke();

            _cb.Circle(58, 694, 5);
            if (secao.Perguntas[3].Resposta == "false")
                _cb.Fill();
            _cb.Stroke();

            // Nº de Partos
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 675);
            _cb.ShowText("Nº de partos");
            _cb.EndText();

            var campoPartos = secao.Perguntas[4].Resposta ?? string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(25, 659);
            _cb.ShowText(campoPartos);
            _cb.EndText();

            _cb.Rectangle(20, 653, 120, 18);
            _cb.Stroke();

            //Idade do 1º parto
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(148, 675);
            _cb.ShowText("Idade do 1º parto");
            _cb.EndText();

            var campoIdadePrimeiroParto = secao.Perguntas[5].Resposta ?? string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(153, 659);
            _cb.ShowText(campoIdadePrimeiroParto);
            _cb.EndText();

            _cb.Rectangle(148, 653, 120, 18);
            _cb.Stroke();

            //Amamentou
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(276, 675);
            _cb.ShowText("Amamentou");
            _cb.SetTextMatrix(291, 659);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(330, 659);
            _cb.ShowText("Não");
            _cb.EndText();

            // Same Sim/Não pattern as Usa hormônio, reading Perguntas[6].
            _cb.Circle(281, 661, 5);
            if (secao.Perguntas[6].Resposta == "true")
                _cb.Fill();
            _cb.Stroke();

            _cb.Circle(318, 661, 5);
            if (secao.Perguntas[6].Resposta == "false")
                _cb.Fill();
            _cb.Stroke();

            //História Familiar
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 639);
            _cb.ShowText("História familiar");
            _cb.EndText();

            // Free text goes through ColumnText instead of ShowText so it wraps. SetSimpleColumn
            // takes the phrase, two x and two y values, a 15-pt leading and alignment 3
            // (justified). The column spans x 25 to 570 and y 50 to 634, and Go writes lines
            // downward from its top edge at 634. The stroked box drawn next covers 555 to 630.
            _ct.SetSimpleColumn(new Phrase(new Chunk(secao.Perguntas[7].Resposta.RemoveQuebraDeLinhaOuEspaco(" "), FontFactory.GetFont(FontFactory.HELVETICA, 10, 0))), 25, 634, 570, 50, 15, 3);
            _ct.Go();

            _cb.Rectangle(20, 555, 561, 75);
            _cb.Stroke();

            //Punção
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 545);
            _cb.ShowText("Punção");
            _cb.SetTextMatrix(35, 530);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(70, 530);
            _cb.ShowText("Não");
            _cb.EndText();

            // Punção uses the same Sim/Não circle pattern on Perguntas[8]. The row then holds the
            // where answer (index 9) and the when date (index 10).
            _cb.Circle(25, 532, 5);
            if (secao.Perguntas[8].Resposta != null && secao.Perguntas[8].Resposta == "true")
                _cb.Fill();
            _cb.Stroke();

            _cb.Circle(58, 532, 5);
            if (secao.Perguntas[8].Resposta != null && secao.Perguntas[8].Resposta == "false")
                _cb.Fill();
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(95, 545);
            _cb.ShowText("Onde");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(100, 529);
            _cb.ShowText(secao.Perguntas[9].Resposta ?? string.Empty);
            _cb.EndText();

            _cb.Rectangle(95, 523, 367, 18);
            _cb.Stroke();

            var campoQuandoPuncao = !string.IsNullOrWhiteSpace(secao.Perguntas[10].Resposta)
                ? Convert.ToDateTime(secao.Perguntas[10].Resposta).ToString("dd/MM/yyyy")
                : string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(470, 545);
            _cb.ShowText("Quando");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(475, 529);
            _cb.ShowText(campoQuandoPuncao);
            _cb.EndText();

            _cb.Rectangle(470, 523, 110, 18);
            _cb.Stroke();

            //Resultado
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 509);
            _cb.ShowText("Resultado");
            _cb.EndText();

            // Second wrapped block with the same column settings, shifted down: text starts from y
            // 504 and the box spans 425 to 500.
            _ct.SetSimpleColumn(new Phrase(new Chunk(secao.Perguntas[11].Resposta.RemoveQuebraDeLinhaOuEspaco(" "), FontFactory.GetFont(FontFactory.HELVETICA, 10, 0))), 25, 504, 570, 50, 15, 3);
            _ct.Go();

            _cb.Rectangle(20, 425, 561, 75);
            _cb.Stroke();

            //CoreBiopsy
            _cb.BeginText();
            // Core Biopsy repeats the Punção layout 133 pt lower. It reads index 12 for the
            // Sim/Não choice, 13 for where, 14 for when and 15 for the result.
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 412);
            _cb.ShowText("Core Biopsy");
            _cb.SetTextMatrix(35, 397);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(70, 397);
            _cb.ShowText("Não");
            _cb.EndText();

            _cb.Circle(25, 399, 5);
            if (secao.Perguntas[12].Resposta != null && secao.Perguntas[12].Resposta == "true")
                _cb.Fill();
            _cb.Stroke();

            _cb.Circle(58, 399, 5);
            if (secao.Perguntas[12].Resposta != null && secao.Perguntas[12].Resposta == "false")
                _cb.Fill();
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(95, 412);
            _cb.ShowText("Onde");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(100, 396);
            _cb.ShowText(secao.Perguntas[13].Resposta ?? string.Empty);
            _cb.EndText();

            _cb.Rectangle(95, 390, 367, 18);
            _cb.Stroke();

            var campoQuandoCore = !string.IsNullOrWhiteSpace(secao.Perguntas[14].Resposta)
                ? Convert.ToDateTime(secao.Perguntas[14].Resposta).ToString("dd/MM/yyyy")
                : string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(470, 412);
            _cb.ShowText("Quando");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(475, 396);
            _cb.ShowText(campoQuandoCore);
            _cb.EndText();

            _cb.Rectangle(470, 390, 110, 18);
            _cb.Stroke();

            //Resultado
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 376);
            _cb.ShowText("Resultado");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(secao.Perguntas[15].Resposta.RemoveQuebraDeLinhaOuEspaco(" "), FontFactory.GetFont(FontFactory.HELVETICA, 10, 0))), 25, 371, 570, 50, 15, 3);
            _ct.Go();

            _cb.Rectangle(20, 292, 561, 75);
            _cb.Stroke();

            //Cirurgias
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 280);
            _cb.ShowText("Cirurgias");
            _cb.SetTextMatrix(35, 265);
            _cb.ShowText("Não");
            _cb.SetTextMatrix(70, 265);
            _cb.ShowText("Próteses");
            _cb.SetTextMatrix(120, 265);
            _cb.ShowText("Redução");
            _cb.SetTextMatrix(170, 265);
            _cb.ShowText("Quadrante");
            _cb.SetTextMatrix(225, 265);
            _cb.ShowText("Mastectomia");
            _cb.EndText();

            // Cirurgias is a multi-check answer. Its items are read by position, 0 to 4, against
            // the labels Não, Próteses, Redução, Quadrante and Mastectomia from left to right,
            // each label 10 pt right of its circle's center. An item whose Resposta flag is true
            // fills its circle, and an empty list leaves all five circles unfilled.
            var cirurgias = secao.Perguntas[16].TipoRespostaProntuarioConfiguracaoMultiCheck;

            _cb.Circle(25, 268, 5);
            if (cirurgias.Count > 0 && cirurgias[0].Resposta)
                _cb.Fill();

            _cb.Stroke();

            _cb.Circle(60, 268, 5);
            if (cirurgias.Count > 0 && cirurgias[1].Resposta)
                _cb.Fill();

            _cb.Stroke();

            _cb.Circle(110, 268, 5);
            if (cirurgias.Count > 0 && cirurgias[2].Resposta)
                _cb.Fill();

            _cb.Stroke();

            _cb.Circle(160, 268, 5);
            if (cirurgias.Count > 0 && cirurgias[3].Resposta)
                _cb.Fill();

            _cb.Stroke();

            _cb.Circle(215, 268, 5);
            if (cirurgias.Count > 0 && cirurgias[4].Resposta)
                _cb.Fill();

            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(20, 244);
            _cb.ShowText("Onde");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(25, 228);
            _cb.ShowText(secao.Perguntas[17].Resposta ?? string.Empty);
            _cb.EndText();

            _cb.Rectangle(20, 222, 285, 18);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(315, 244);
            _cb.ShowText("Quando");
            _cb.EndText();

            var campoData = !string.IsNullOrWhiteSpace(secao.Perguntas[18].Resposta)
                ? Convert.ToDateTime(secao.Perguntas[18].Resposta).ToString("dd/MM/yyyy")
                : string.Empty;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(320, 228);
            _cb.ShowText(campoData);
            _cb.EndText();

            _cb.Rectangle(315, 222, 110, 18);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(440, 244);
            _cb.ShowText("Quadrante/Mastectomia");
            _cb.EndText();

            // Treatments are read the same way by position: item 0 is Radioterapia and item 1 is
            // Quimioterapia.
            var tratamentos = secao.Perguntas[19].TipoRespostaProntuarioConfiguracaoMultiCheck;

            //Radio
            _cb.BeginText();
            // No font is set in this block, so these two labels reuse the bold 7-pt font still in
            // effect from the Quadrante/Mastectomia label.
            _cb.SetTextMatrix(455, 228);
            _cb.ShowText("Radioterapia");
            _cb.EndText();

            _cb.Circle(445, 231, 5);
            if (tratamentos.Count > 0 && tratamentos[0].Resposta)
                _cb.Fill();
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetTextMatrix(520, 228);
            _cb.ShowText("Quimioterapia");
            _cb.EndText();

            _cb.Circle(510, 231, 5);
            if (tratamentos.Count > 0 && tratamentos[1].Resposta)
                _cb.Fill();
            _cb.Stroke();
        }
    }
}
