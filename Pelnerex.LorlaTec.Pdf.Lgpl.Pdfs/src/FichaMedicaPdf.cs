/*
 * Builds a one-page A4 PDF form from one record section and returns its bytes. GerarPdf creates
 * the document, writer and drawing objects and stores them in thread-static fields. It then calls
 * Cabecalho, HistoricoOcupacional, ExameFisico, AparelhoOsteomuscular and Rodape, which draw the
 * fixed form from top to bottom: boxes, rules and printed labels at absolute page coordinates.
 * Conteudo runs last and places the answers from secao.Perguntas by index, filling option circles
 * and printing text next to the labels. Every helper writes through the shared fields, so it only
 * works after GerarPdf has set them on the same thread.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using System;
using System.IO;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Holds no instance state. All drawing goes through the four thread-static fields below, which
    /// GerarPdf sets at the start of each call. The private helpers take those fields as given and
    /// must not be called on their own.
    /// </summary>
    class FichaMedicaPdf
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy, so two threads generating forms at the same
        /// time do not share a document. A thread's copy is null until GerarPdf has run on that
        /// thread.
        /// </summary>
        [ThreadStatic]
        static Document _doc;
        /// <summary>
        /// In-memory buffer that the writer streams the PDF into. Its bytes are read with ToArray
        /// once the document has been closed.
        /// </summary>
        [ThreadStatic]
        static MemoryStream _output;
        /// <summary>
        /// Direct content of the writer. Drawing here ignores the document margins and uses points
        /// on the page, with the origin at the bottom-left corner, so a larger y is higher on the
        /// page. Stroke color and line width set on it persist from one helper to the next.
        /// </summary>
        [ThreadStatic]
        static PdfContentByte _cb;
        /// <summary>
        /// Column layout bound to _cb. It is used only for the two long free-text answers, question
        /// 0 and question 50, which need line wrapping inside a rectangle.
        /// </summary>
        [ThreadStatic]
        static ColumnText _ct;


        /// <summary>
        /// Sets up the document, draws the whole form and its answers on the first page, closes the
        /// document, and returns the finished PDF as a byte array. The drawing helpers must run
        /// after Open and before Close, because they write to the page that Open creates. Conteudo
        /// must run after the layout helpers so that its marks are painted above the form.
        /// </summary>
        public static byte[] GerarPdf(AtendimentoSecaoProntuario secao)
        {
            try
            { 
                // PageSize.A4 is 595 by 842 points. Nothing here goes through Document.Add, so the
                // margins 30, 30, 50 and 30 do not move anything that is placed at absolute
                // coordinates.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();

                // Ties the writer to both the document and the memory stream. This has to happen
                // before Open so that the page content has somewhere to be written.
                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);

                // Adicionando as informações sobre o documento
                _doc.AddTitle("Ficha Médica");
                _doc.AddAuthor("Exemplo Sistemas");

                // Abrindo o documento
                _doc.Open();

                // The direct content is taken after Open, when the first page exists. A line width
                // of 0.5 points then applies to every later stroke, because it stays in the
                // graphics state for the rest of the page.
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);

                // A single ColumnText is created per call and reused for both wrapped answers.
                _ct = new iTextSharp.text.pdf.ColumnText(_cb);

                // The fixed form is drawn first, and the answers are drawn after it so that filled
                // circles and text sit on top of the boxes and labels.
                Cabecalho(secao);
                HistoricoOcupacional();
                ExameFisico();
                AparelhoOsteomuscular();
                Rodape();
                Conteudo(secao);

                // Closing finishes the page and writes the rest of the PDF structure into _output.
                // Reading the bytes before this step would give an incomplete file.
                // MemoryStream.ToArray still returns the data even if closing the writer has also
                // closed the stream.
                _doc.Close();

                return _output.ToArray();
            }
            catch (Exception ex)
            {
                // The exception goes to the console and is then rethrown with a bare throw, which
                // keeps the original stack trace. The caller gets the exception instead of any
                // bytes.
                System.Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Draws the title, the full-name row and the leave-period block. In the leave-period
        /// block, only the heading and an empty 60-point answer box are drawn here; the answer is
        /// filled in later by Conteudo.
        /// </summary>
        private static void Cabecalho(AtendimentoSecaoProntuario secao)
        {
            // Each text run needs its own BeginText/EndText pair around the font, position and
            // show calls. A baseline at y 815 puts the title 27 points below the top edge of the
            // 842-point page.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(230, 815);
            _cb.ShowText("FICHA MÉDICA");
            _cb.EndText();

            //texto nome campo nome
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(20, 786);
            // The name comes from secao.AtendimentoClinica.Beneficiario.Nome and is limited by
            // Truncate(80), so the 9-point text stays within the 570-point-wide box drawn next.
            _cb.ShowText("NOME COMPLETO: "+ secao.AtendimentoClinica.Beneficiario.Nome.Truncate(80));
            _cb.EndText();

            //Retangulo do campo nome
            _cb.Rectangle(12, 778, 570, 20);
            // Rectangle only adds a path, and nothing appears until Stroke outlines it. The box
            // runs from x 12 to 582 and from y 778 to 798, so the name baseline at 786 sits inside
            // it.
            _cb.Stroke();

            //retangulo de texto afastamento
            _cb.Rectangle(12, 750, 570, 20);
            _cb.Stroke();

            //texto do campo afstamento
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(100, 757);
            // The leave-period heading has its own 20-point box, spanning y 750 to 770, with the
            // text baseline at 757.
            _cb.ShowText("DESCRIÇÃO DO PERÍODO DE AFASTAMENTO (somente para retorno ao trabalho)");
            _cb.EndText();

            //retangulo de resposta do afastamento
            _cb.Rectangle(12, 690, 570, 60);
            // The answer box spans y 690 to 750. Conteudo writes question 0 into a column whose
            // top is at 752, just above this box.
            _cb.Stroke();
        }

        /// <summary>
        /// Draws the employment-history block. It has a 20-point heading box at y 660 to 680 and a
        /// content box from 569 to 660. Inside the content box are five question rows separated by
        /// rules 15 points apart, at y 645, 630, 615, 600 and 585. Each question label sits 11
        /// points below its rule. The option labels at x 310, 360 and 410 are paired by Conteudo
        /// with circles 10 points to their left.
        /// </summary>
        private static void HistoricoOcupacional()
        {
            //retangulo de historico ocupacional - cabeçalho
            _cb.Rectangle(12, 660, 570, 20);
            _cb.Stroke();

            //texto do cabeçalho de historico ocupacional
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(170, 667);
            _cb.ShowText("HISTÓRICO OCUPACIONAL NA EMPRESA");
            _cb.EndText();

            //retangulo do conteudo de histórico ocupacional
            _cb.Rectangle(12, 569, 570, 91);
            // The content box is stroked while the stroke color is still the default. The gray
            // that is set next affects only the strokes that come after it.
            _cb.Stroke();

            //Linha 1
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
            // The gray stroke color stays in effect for all the following rules until ExameFisico
            // sets black again. For that reason every rule in this block prints gray.
            _cb.MoveTo(12, 645);
            _cb.LineTo(582, 645);
            // ClosePathStroke on a path with only two points retraces the same segment back to its
            // start, so the visible result is a single horizontal rule from x 12 to 582.
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(16, 634);
            // This row's top is left free, at y 650, for the three short answers that Conteudo
            // prints above the first rule.
            _cb.ShowText("O paciente gosta de sua função? ");
            _cb.EndText();

            _cb.BeginText();
            // SetTextMatrix replaces the whole text matrix instead of moving relative to the last
            // position. This lets several labels share one text block and still land at their
            // exact x values, here "Sim" at 310 and "Não" at 360.
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(310, 634);
            _cb.ShowText("Sim");

            _cb.SetTextMatrix(360, 634);
            _cb.ShowText("Não");
            _cb.EndText();

            //Linha 2
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
            _cb.MoveTo(12, 630);
            _cb.LineTo(582, 630);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(16, 619);
            // This row and the next two offer three options. Conteudo maps the stored codes "0",
            // "1" and "2" to the circles beside "Bom", "Regular" and "Ruim".
            _cb.ShowText("Como é o conforto do posto de trabalho? ");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(310, 619);
            _cb.ShowText("Bom");

            _cb.SetTextMatrix(360, 619);
            _cb.ShowText("Regular");

            _cb.SetTextMatrix(410, 619);
            _cb.ShowText("Ruim");
            _cb.EndText();

            //Linha 3
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
            _cb.MoveTo(12, 615);
            _cb.LineTo(582, 615);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(16, 604);
            _cb.ShowText("Como é relacionamento com os colegas de trabalho? ");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(310, 604);
            _cb.ShowText("Bom");

            _cb.SetTextMatrix(360, 604);
            _cb.ShowText("Regular");

            _cb.SetTextMatrix(410, 604);
            _cb.ShowText("Ruim");
            _cb.EndText();

            //Linha 4
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
            _cb.MoveTo(12, 600);
            _cb.LineTo(582, 600);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(16, 589);
            _cb.ShowText("Como é o relacionamento com os superiores? ");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(310, 589);
            _cb.ShowText("Bom");

            _cb.SetTextMatrix(360, 589);
            _cb.ShowText("Regular");

            _cb.SetTextMatrix(410, 589);
            _cb.ShowText("Ruim");
            _cb.EndText();

            //Linha 5
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
            _cb.MoveTo(12, 585);
            _cb.LineTo(582, 585);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(16, 574);
            // The last row goes back to two options. Its rule at 585 leaves 16 points above the
            // bottom of the content box at 569.
            _cb.ShowText("O funcionário é capaz de executar a sua função? ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(310, 574);
            _cb.ShowText("Sim");

            _cb.SetTextMatrix(360, 574);
            _cb.ShowText("Não");
            _cb.EndText();

        }

        /// <summary>
        /// Draws the mental-health question row, the physical-exam heading and two side-by-side
        /// panels from y 364 to 484. The left panel runs from x 12 to 261, with rows 30 points
        /// apart and bordered by rules at 469, 454, 424 and 394. The right panel runs from 261 to
        /// 582, with rows about 40 points apart bordered by rules at 445 and 404. Each panel row
        /// has its Normal/Alterado labels on the first line and space below for text from Conteudo.
        /// </summary>
        private static void ExameFisico()
        {
            //Retangulo de exame fisico
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            // Setting black here is required. Otherwise every box in this section would inherit
            // the gray stroke left by HistoricoOcupacional.
            _cb.Rectangle(12, 534, 570, 20);
            _cb.Stroke();

            //texto de exame fisico
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(210, 541);
            _cb.ShowText("ESTADO DE SAÚDE MENTAL");
            _cb.EndText();

            //texto pergunta exame fisico - cabeçalho
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(18, 522);
            _cb.ShowText("No momento, há alguma alteração de saúde? ");
            _cb.EndText();

            //texto resposta exame fisico - respostas
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(220, 522);
            // "Sim" at 220 and "Não" at 255 sit on the same baseline as the question, 522.
            // Conteudo draws their circles at x 210 and 245, and prints the follow-up text from x
            // 315.
            _cb.ShowText("Sim");

            _cb.SetTextMatrix(255, 522);
            _cb.ShowText("Não");
            _cb.EndText();

            //retangulo exame fisico - conteúdo
            _cb.Rectangle(12, 514, 570, 20);
            // Encloses the question row from y 514 to 534, directly under the 534 to 554 heading
            // box.
            _cb.Stroke();

            //retangulo exame fisico - exame físico
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.Rectangle(12, 484, 570, 20);
            _cb.Stroke();

            //texto exame fisico - exame físico
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(245, 491);
            _cb.ShowText("EXAME FÍSICO");
            _cb.EndText();

            //retangulo exame fisico - estado mental - mental
            _cb.Rectangle(12, 364, 249, 120);
            // The left panel spans x 12 to 261 and y 364 to 484. Its first row, "Estado Geral",
            // has baseline 474 with options at x 150 and 210.
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 474);
            _cb.ShowText("Estado Geral");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 474);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 474);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 469);
            // The left panel rules end at x 260 so they stay inside the left panel and do not
            // cross into the right one.
            _cb.LineTo(260, 469);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(267, 474);
            // Right-panel rows use labels at x 267 and options at 399 and 459. This is the left
            // panel's layout moved 249 points to the right.
            _cb.ShowText("Aparelho Respiratório");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(399, 474);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(459, 474);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(261, 445);
            // The right panel's rules sit at 445 and 404. Each row is therefore tall enough for
            // the option line plus one line of findings that Conteudo adds below it.
            _cb.LineTo(582, 445);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(267, 434);
            _cb.ShowText("Aparelho Cardiovascular");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(399, 434);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(459, 434);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(261, 404);
            _cb.LineTo(582, 404);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(267, 393);
            _cb.ShowText("Aparelho Digestivo");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(399, 393);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(459, 393);
            _cb.ShowText("Alterado");
            _cb.EndText();


            //texto do estado mental
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(95, 459);
            // This bold subheading sits between the rules at 469 and 454, and splits "Estado
            // Geral" from the three mental-state rows below.
            _cb.ShowText("ESTADO MENTAL");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 454);
            _cb.LineTo(260, 454);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 444);
            _cb.ShowText("Apresentação Pessoal");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 444);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 444);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 424);
            _cb.LineTo(260, 424);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 412);
            _cb.ShowText("Humor");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 412);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 412);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 394);
            _cb.LineTo(260, 394);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 382);
            // The last left-panel row has no rule under it. The panel's bottom edge at 364 closes
            // it, and Conteudo places its description at y 370.
            _cb.ShowText("Conteúdo do Pensamento");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 382);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 382);
            _cb.ShowText("Alterado");
            _cb.EndText();

            //retangulo exameFisico - conteúdo
            _cb.Rectangle(261, 364, 321, 120);
            // The right panel's box starts at x 261 with a width of 321, so it ends at 582, the
            // same right edge as every full-width box on the page.
            _cb.Stroke();


            


        }

        /// <summary>
        /// Draws the musculoskeletal block. It has a 20-point heading at y 330 to 350 and a content
        /// box from 105 to 330, with 14 rules 15 points apart from y 315 down to 120. There are
        /// three groups, for inspection, palpation and mobilization. Each group has a bold heading
        /// row followed by three Normal/Alterado rows. After them come two rows of special
        /// manoeuvres, each row showing two tests.
        /// </summary>
        private static void AparelhoOsteomuscular()
        {
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.Rectangle(12, 330, 570, 20);
            _cb.Stroke();

            //texto do cabeçalho de AparelhoOsteomuscular
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(210, 337);
            _cb.ShowText("APARELHO OSTEOMUSCULAR");
            _cb.EndText();

            //retangulo do conteudo de AparelhoOsteomuscular
            _cb.Rectangle(12, 105, 570, 225);
            // The content box spans y 105 to 330. The last manoeuvre row, at baseline 109, sits 4
            // points above its bottom edge.
            _cb.Stroke();


            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 315);
            _cb.LineTo(582, 315);
            _cb.ClosePathStroke();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(100, 320);
            // Each group heading sits on its own 15-point row. Its rows follow with labels at x 18
            // and options at 150 and 210, and leave x 305 onward for the description text that
            // Conteudo prints.
            _cb.ShowText("INSPEÇÃO (avaliar em caso de eritema, atrofia, assimetria, aumento de volume ou postura antálgica)");
            _cb.EndText();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 304);
            _cb.ShowText("Membros superiores");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 304);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 304);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 300);
            _cb.LineTo(582, 300);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 289);
            _cb.ShowText("Membros inferiores");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 289);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 289);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 285);
            _cb.LineTo(582, 285);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 274);
            _cb.ShowText("Coluna");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 274);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 274);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 270);
            _cb.LineTo(582, 270);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(135, 259);
            // The palpation group repeats the inspection rows 60 points lower, at baselines 244,
            // 229 and 214.
            _cb.ShowText("PALPAÇÃO (avaliar em caso tensão, dor, edema, nódulos, aumento de temperatura)");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 255);
            _cb.LineTo(582, 255);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 244);
            _cb.ShowText("Membros superiores");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 244);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 244);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 240);
            _cb.LineTo(582, 240);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 229);
            _cb.ShowText("Membros inferiores");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 229);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 229);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 225);
            _cb.LineTo(582, 225);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 214);
            _cb.ShowText("Coluna");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 214);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 214);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 210);
            _cb.LineTo(582, 210);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(135, 199);
            // The mobilization group repeats the same three rows again, at baselines 184, 169 and
            // 154.
            _cb.ShowText("MOBILIZAÇÃO (avaliar se dor, diminuição da força muscular, limitação de movimentos)");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 195);
            _cb.LineTo(582, 195);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 184);
            _cb.ShowText("Membros superiores");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 184);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 184);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 180);
            _cb.LineTo(582, 180);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 169);
            _cb.ShowText("Membros inferiores");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 169);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 169);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 165);
            _cb.LineTo(582, 165);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 154);
            _cb.ShowText("Coluna");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 154);
            _cb.ShowText("Normal");

            _cb.SetTextMatrix(210, 154);
            _cb.ShowText("Alterado");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 150);
            _cb.LineTo(582, 150);
            _cb.ClosePathStroke();


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(235, 139);
            _cb.ShowText("Manobras Especiais");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 135);
            _cb.LineTo(582, 135);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 124);
            // The manoeuvre rows use "Positivo" and "Negativo" instead of Normal/Alterado.
            // Conteudo's code "0" therefore marks "Positivo" and "1" marks "Negativo".
            _cb.ShowText("Lasségue");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 124);
            _cb.ShowText("Positivo");

            _cb.SetTextMatrix(210, 124);
            _cb.ShowText("Negativo");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 124);
            // The second test in each manoeuvre row starts at x 305, with its options at 437 and
            // 497. That is the left test's layout shifted 287 points to the right.
            _cb.ShowText("Tinel");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(437, 124);
            _cb.ShowText("Positivo");

            _cb.SetTextMatrix(497, 124);
            _cb.ShowText("Negativo");
            _cb.EndText();

            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.MoveTo(12, 120);
            _cb.LineTo(582, 120);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 109);
            _cb.ShowText("Phalen");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 109);
            _cb.ShowText("Positivo");

            _cb.SetTextMatrix(210, 109);
            _cb.ShowText("Negativo");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 109);
            _cb.ShowText("Filkenstein");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(437, 109);
            _cb.ShowText("Positivo");

            _cb.SetTextMatrix(497, 109);
            _cb.ShowText("Negativo");
            _cb.EndText();





        }

        /// <summary>
        /// Draws the conclusion block at the foot of the page. It has a heading at y 70 to 90 and a
        /// content box from 10 to 90, which holds the fit/unfit options, the guidance label, the
        /// generation date and a signature line.
        /// </summary>
        private static void Rodape()
        {
            //retangulo rodape - cabeçalho
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            _cb.Rectangle(12, 70, 570, 20);
            _cb.Stroke();

            //texto do cabeçalho do rodape
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(210, 77);
            _cb.ShowText("CONCLUSÃO E ORIENTAÇÕES");
            _cb.EndText();

            //retangulo rodape - conteudo
            _cb.Rectangle(12, 10, 570, 60);
            _cb.Stroke();


            //texto condicao
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 59);
            _cb.ShowText("Condição do Paciente");
            _cb.EndText();

            //texto condicao
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(30, 48);
            // "Apto" at x 30 and "Inapto" at 100 pair with Conteudo's circles at x 20 and 90 on y
            // 51. Conteudo marks question 49 code "0" as "Apto" and code "1" as "Inapto".
            _cb.ShowText("Apto");

            _cb.SetTextMatrix(100, 48);
            _cb.ShowText("Inapto");
            _cb.EndText();


            //texto orientacoes
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(200, 59);
            // Only the label is drawn here. Conteudo wraps question 50's answer into a column from
            // x 305 to 570 under this label.
            _cb.ShowText("Orientações/ Encaminhamentos: ");
            _cb.EndText();

            //texto data
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(150, 24);
            // Uses the local clock when the PDF is generated, not any date stored in secao. The
            // numbers are not padded, so day 5 of month 3 prints as 5 and 3 rather than 05 and 03.
            _cb.ShowText("Data:  " + DateTime.Now.Day + "  /   " + DateTime.Now.Month + "  /   " + DateTime.Now.Year );
            _cb.EndText();

            //Assinatura
            _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);
            // The signature rule runs from x 250 to 510 at y 24, on the date's baseline. The
            // caption is placed 9 points below it, at 320.
            _cb.MoveTo(250, 24);
            _cb.LineTo(510, 24);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(320, 15);
            _cb.ShowText("Assinatura e carimbo do médico examinador.");
            _cb.EndText();
        }

        /// <summary>
        /// Writes every answer from secao.Perguntas onto the form by fixed index, so Perguntas
        /// needs entries at indices 0 through 50 in the expected order. Each answer's Resposta is a
        /// string. Choice questions store either "true"/"false" or "0"/"1"/"2", and each circle is
        /// filled only when the answer equals its constant. Text answers are printed after a fixed
        /// label and limited with Truncate so they stay within their row.
        /// </summary>
        private static void Conteudo(AtendimentoSecaoProntuario secao)
        {
            //pregunta 0
            _ct.SetSimpleColumn(new iTextSharp.text.Phrase(new Chunk(secao.Perguntas[0].Resposta.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1100), FontFactory.GetFont("Helvetica", 7, 0))), 20, 752, 578, 20, 10, Element.ALIGN_JUSTIFIED);
            // The column's corners are given as y 752 and 20, and the ColumnText spans between
            // them, starting under y 752 with 10-point leading in justified 7-point text. The text
            // is first passed through RemoveQuebraDeLinhaOuEspaco(" ") and then Truncate(1100),
            // which bounds how many lines it can take. Go writes the laid-out lines to the page.
            _ct.Go();

            // A null answer is replaced with a single space, which is written back into the
            // answer, so that Truncate gets a string. The same guard is repeated for questions 2
            // and 3.
            if(secao.Perguntas[1].Resposta is null)
            {
                secao.Perguntas[1].Resposta = " ";
            }
            //pregunta 1
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(16, 650);
            // Questions 1 to 3 share baseline 650, above the history block's first rule, at x 16,
            // 176 and 326. Their Truncate limits of 10, 15 and 15 keep each one short enough to
            // fit before the next begins.
            _cb.ShowText("Tempo exercido na empresa: " + secao.Perguntas[1].Resposta.Truncate(10));
            _cb.EndText();


            if (secao.Perguntas[2].Resposta is null)
            {
                secao.Perguntas[2].Resposta = " ";
            }
            //pregunta 2
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(176, 650);
            _cb.ShowText("Setor: " + secao.Perguntas[2].Resposta.Truncate(15));
            _cb.EndText();


            if (secao.Perguntas[3].Resposta is null)
            {
                secao.Perguntas[3].Resposta = " ";
            }
            //pregunta 3
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(326, 650);
            _cb.ShowText("Outras funções exercidas na empresa: " + secao.Perguntas[3].Resposta.Truncate(15));
            _cb.EndText();

            //pergunta 4 - primeiro circulo
            _cb.Circle(300, 637, 4);
            // The circle is centred 10 points left of, and 3 points above, its label's baseline:
            // here 300/637 against "Sim" at 310/634. A string constant pattern compares by exact,
            // case-sensitive equality, and null never matches. So a null or unexpected answer such
            // as "True" leaves both circles hollow.
            if(secao.Perguntas[4].Resposta is "true")
            {
                // When the answer matches, the circle path is filled in the current fill color,
                // which marks the chosen option as a solid dot.
                _cb.Fill();
            }
            // When the answer does not match, the path is left for Stroke, which draws only the
            // circle's outline.
            _cb.Stroke();

            //pergunta 4 - segundo circulo
            _cb.Circle(350, 637, 4);
            if (secao.Perguntas[4].Resposta is "false")
            {
                _cb.Fill();
            }
            _cb.Stroke();


            //pergunta 5 - primeiro circulo
            _cb.Circle(300, 622, 4);
            // Questions 5 to 7 use codes, not booleans. "0", "1" and "2" fill the circles at x
            // 300, 350 and 400, beside "Bom", "Regular" and "Ruim". For example, an answer of "1"
            // to question 6 fills only the middle circle at y 607.
            if (secao.Perguntas[5].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 5 - segundo circulo
            _cb.Circle(350, 622, 4);
            if (secao.Perguntas[5].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 5 - terceiro circulo
            _cb.Circle(400, 622, 4);
            if (secao.Perguntas[5].Resposta is "2")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 6 - primeiro circulo
            _cb.Circle(300, 607, 4);
            if (secao.Perguntas[6].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 6 - segundo circulo
            _cb.Circle(350, 607, 4);
            if (secao.Perguntas[6].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 6 - terceiro circulo
            _cb.Circle(400, 607, 4);
            if (secao.Perguntas[6].Resposta is "2")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 7 - primeiro circulo
            _cb.Circle(300, 592, 4);
            if (secao.Perguntas[7].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 7 - segundo circulo
            _cb.Circle(350, 592, 4);
            if (secao.Perguntas[7].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 7 - terceiro circulo
            _cb.Circle(400, 592, 4);
            if (secao.Perguntas[7].Resposta is "2")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 8 - primeiro circulo
            _cb.Circle(300, 577, 4);
            // Question 8 goes back to "true"/"false", for the last history row at y 577.
            if (secao.Perguntas[8].Resposta is "true")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 8 - segundo circulo
            _cb.Circle(350, 577, 4);
            if (secao.Perguntas[8].Resposta is "false")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 9 - primeiro circulo
            _cb.Circle(210, 525, 4);
            // These circles sit next to the "Sim" and "Não" labels of the mental-health row, at x
            // 210 and 245 on y 525.
            if (secao.Perguntas[9].Resposta is "true")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 9 - segundo circulo
            _cb.Circle(245, 525, 4);
            if (secao.Perguntas[9].Resposta is "false")
            {
                _cb.Fill();
            }
            _cb.Stroke();


            //pergunta 10
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(315, 522);
            // The follow-up text is placed to the right of the options, from x 315, and limited by
            // Truncate(50). Unlike questions 1 to 3, there is no null guard before it.
            _cb.ShowText("Se sim, qual? " + secao.Perguntas[10].Resposta.Truncate(50));
            _cb.EndText();
            
            //pergunta 11 - primeiro circulo
            _cb.Circle(140, 477, 4);
            // Choice questions from 11 onward all use "0" for the first option and "1" for the
            // second. The circles at x 140 and 200 belong to the left exam panel, and those at 389
            // and 449 to the right one.
            if (secao.Perguntas[11].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 11 - segundo circulo
            _cb.Circle(200, 477, 4);
            if (secao.Perguntas[11].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 12 - primeiro circulo
            _cb.Circle(389, 477, 4);
            // Question 12 marks the respiratory row. Questions 13 and 14 then print its findings
            // on the line below, starting at x 267 and 421.
            if (secao.Perguntas[12].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 12 - segundo circulo
            _cb.Circle(449, 477, 4);
            if (secao.Perguntas[12].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 13
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(267, 459);
            // The listening finding is limited by Truncate(30) and its description by
            // Truncate(32). Together they fill the right panel's width from 267 to 582.
            _cb.ShowText("Auscultura: " + secao.Perguntas[13].Resposta.Truncate(30));
            _cb.EndText();
            
            //pergunta 14
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(421, 459);
            _cb.ShowText("Descrição : " + secao.Perguntas[14].Resposta.Truncate(32));
            _cb.EndText();

            
            //pergunta 15 - primeiro circulo
            _cb.Circle(389, 437, 4);
            // Cardiovascular options at y 437. Questions 16 and 17 then print text at 419, the
            // same pattern as the respiratory row 40 points higher.
            if (secao.Perguntas[15].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 15 - segundo circulo
            _cb.Circle(449, 437, 4);
            if (secao.Perguntas[15].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 16
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(267, 419);
            _cb.ShowText("Auscultura: " + secao.Perguntas[16].Resposta.Truncate(30));
            _cb.EndText();
            
            //pergunta 17
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(421, 419);
            _cb.ShowText("Descrição: " + secao.Perguntas[17].Resposta.Truncate(33));
            _cb.EndText();

            //pergunta 18 - primeiro circulo
            _cb.Circle(389, 396, 4);
            // Digestive options at y 396. Questions 19 and 20 put the abdomen finding and
            // description at 378.
            if (secao.Perguntas[18].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 18 - segundo circulo
            _cb.Circle(449, 396, 4);
            if (secao.Perguntas[18].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 19
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(267, 378);
            _cb.ShowText("Abdome: " + secao.Perguntas[19].Resposta.Truncate(30));
            _cb.EndText();
            
            //pergunta 20
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(421, 378);
            _cb.ShowText("Descrição: " + secao.Perguntas[20].Resposta.Truncate(33));
            _cb.EndText();

            //pergunta 21 - primeiro circulo
            _cb.Circle(140, 447, 4);
            if (secao.Perguntas[21].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 21 - segundo circulo
            _cb.Circle(200, 447, 4);
            if (secao.Perguntas[21].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 22
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 430);
            // Left-panel descriptions start at x 18 and use Truncate(43), which is smaller than
            // the right panel's limits because the left panel is narrower.
            _cb.ShowText("Descrição da Alteração: " + secao.Perguntas[22].Resposta.Truncate(43));
            _cb.EndText();

            //pergunta 23 - primeiro circulo
            _cb.Circle(140, 415, 4);
            if (secao.Perguntas[23].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 23 - segundo circulo
            _cb.Circle(200, 415, 4);
            if (secao.Perguntas[23].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 24
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 400);
            _cb.ShowText("Descrição da Alteração: " + secao.Perguntas[24].Resposta.Truncate(43));
            _cb.EndText();

            //pergunta 25 - primeiro circulo
            _cb.Circle(140, 385, 4);
            if (secao.Perguntas[25].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 25 - segundo circulo
            _cb.Circle(200, 385, 4);
            if (secao.Perguntas[25].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 26
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(18, 370);
            _cb.ShowText("Descrição da Alteração: " + secao.Perguntas[26].Resposta.Truncate(43));
            _cb.EndText();

            //pergunta 27 - primeiro circulo
            _cb.Circle(140, 307, 4);
            // The musculoskeletal answers come in pairs. An odd-numbered question, 27 to 43, marks
            // Normal/Alterado on a row, and the next even-numbered question prints its description
            // from x 305 on the same baseline. For example, question 27 marks circles at y 307 and
            // question 28 writes at 304.
            if (secao.Perguntas[27].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 27 - segundo circulo
            _cb.Circle(200, 307, 4);
            if (secao.Perguntas[27].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 28
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 304);
            // Musculoskeletal descriptions use Truncate(63), because they have the whole right
            // half of the row, from x 305 to 582.
            _cb.ShowText("Descrição: " + secao.Perguntas[28].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 29 - primeiro circulo
            _cb.Circle(140, 292, 4);
            if (secao.Perguntas[29].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 29 - segundo circulo
            _cb.Circle(200, 292, 4);
            if (secao.Perguntas[29].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 30
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 289);
            _cb.ShowText("Descrição: " + secao.Perguntas[30].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 31 - primeiro circulo
            _cb.Circle(140, 277, 4);
            if (secao.Perguntas[31].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 31 - segundo circulo
            _cb.Circle(200, 277, 4);
            if (secao.Perguntas[31].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 32
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 274);
            _cb.ShowText("Descrição: " + secao.Perguntas[32].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 33 - primeiro circulo
            _cb.Circle(140, 247, 4);
            // The palpation rows start here, 60 points below the matching inspection rows, at
            // circle heights 247, 232 and 217.
            if (secao.Perguntas[33].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 33 - segundo circulo
            _cb.Circle(200, 247, 4);
            if (secao.Perguntas[33].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 34
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 244);
            _cb.ShowText("Descrição: " + secao.Perguntas[34].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 35 - primeiro circulo
            _cb.Circle(140, 232, 4);
            if (secao.Perguntas[35].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 35 - segundo circulo
            _cb.Circle(200, 232, 4);
            if (secao.Perguntas[35].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 36
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 229);
            _cb.ShowText("Descrição: " + secao.Perguntas[36].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 37 - primeiro circulo
            _cb.Circle(140, 217, 4);
            if (secao.Perguntas[37].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 37 - segundo circulo
            _cb.Circle(200, 217, 4);
            if (secao.Perguntas[37].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 38
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 214);
            _cb.ShowText("Descrição: " + secao.Perguntas[38].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 39 - primeiro circulo
            _cb.Circle(140, 187, 4);
            // The mobilization rows, at circle heights 187, 172 and 157.
            if (secao.Perguntas[39].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 39 - segundo circulo
            _cb.Circle(200, 187, 4);
            if (secao.Perguntas[39].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 40
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 184);
            _cb.ShowText("Descrição: " + secao.Perguntas[40].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 41 - primeiro circulo
            _cb.Circle(140, 172, 4);
            if (secao.Perguntas[41].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 41 - segundo circulo
            _cb.Circle(200, 172, 4);
            if (secao.Perguntas[41].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 42
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 169);
            _cb.ShowText("Descrição: " + secao.Perguntas[42].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 43 - primeiro circulo
            _cb.Circle(140, 157, 4);
            if (secao.Perguntas[43].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 43 - segundo circulo
            _cb.Circle(200, 157, 4);
            if (secao.Perguntas[43].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 44
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(305, 154);
            _cb.ShowText("Descrição: " + secao.Perguntas[44].Resposta.Truncate(63));
            _cb.EndText();

            //pergunta 45 - primeiro circulo
            _cb.Circle(140, 127, 4);
            // The manoeuvre answers have no description. Questions 45 and 47 use the left circles
            // at x 140 and 200, questions 46 and 48 use the right circles at 427 and 487, and "0"
            // marks "Positivo".
            if (secao.Perguntas[45].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 45 - segundo circulo
            _cb.Circle(200, 127, 4);
            if (secao.Perguntas[45].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 46 - primeiro circulo
            _cb.Circle(427, 127, 4);
            // The circles for the right-hand test sit at 427 and 487, 10 points left of its
            // "Positivo" and "Negativo" labels at 437 and 497.
            if (secao.Perguntas[46].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 46 - segundo circulo
            _cb.Circle(487, 127, 4);
            if (secao.Perguntas[46].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 47 - primeiro circulo
            _cb.Circle(140, 112, 4);
            if (secao.Perguntas[47].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 47 - segundo circulo
            _cb.Circle(200, 112, 4);
            if (secao.Perguntas[47].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 48 - primeiro circulo
            _cb.Circle(427, 112, 4);
            if (secao.Perguntas[48].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 48 - segundo circulo
            _cb.Circle(487, 112, 4);
            if (secao.Perguntas[48].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 49 - primeiro circulo
            _cb.Circle(20, 51, 4);
            // Marks the conclusion: "0" fills the circle at x 20 beside "Apto", and "1" fills the
            // one at x 90 beside "Inapto".
            if (secao.Perguntas[49].Resposta is "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 49 - segundo circulo
            _cb.Circle(90, 51, 4);
            if (secao.Perguntas[49].Resposta is "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            //pergunta 50
            _ct.SetSimpleColumn(new iTextSharp.text.Phrase(new Chunk(secao.Perguntas[50].Resposta.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(130), FontFactory.GetFont("Helvetica", 7, 0))), 305, 69, 570, 20, 10, Element.ALIGN_JUSTIFIED);
            // The guidance answer reuses the same ColumnText. Its column runs from x 305 to 570
            // and from y 69 down to 20, below the label at y 59, and the text is limited by
            // Truncate(130) after RemoveQuebraDeLinhaOuEspaco(" ").
            _ct.Go();


        }




    }
}
