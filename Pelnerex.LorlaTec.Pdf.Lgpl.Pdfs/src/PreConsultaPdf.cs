/*
 * Renders a one-page A4 pre-consultation (anamnesis) form as PDF bytes by drawing frames, labels
 * and answer marks at absolute coordinates on the writer's direct content. GerarPdf opens the
 * document, keeps the document, its output stream and the direct content in thread-static fields,
 * then calls the section painters in sequence, each covering a horizontal band from the title near
 * the top down to the signature footer at the bottom. Answers are read from secao.Perguntas by
 * fixed position: yes/no and multiple-choice answers become filled or outlined circles, and
 * free-text answers are appended to the question labels. Conteudo runs last and fills in the
 * answers that belong to the header, biometrics, occupational and lifestyle bands. Every helper
 * depends on _cb, so they only work between Open and Close inside GerarPdf.
 */
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Stateless from the caller's view but stateful inside: one call to GerarPdf builds one
    /// document in the thread-static fields and the private section methods all draw through them.
    /// </summary>
    class PreConsultaPdf
    {
        /// <summary>
        /// Thread-static, so calls to GerarPdf on different threads each work on their own
        /// document; each call replaces whatever the previous call on the same thread left here.
        /// </summary>
        [ThreadStatic] private static Document _doc;
        /// <summary>
        /// Receives the bytes streamed by the PdfWriter bound in GerarPdf; it is only read once,
        /// after the document is closed.
        /// </summary>
        [ThreadStatic] private static MemoryStream _output;
        /// <summary>
        /// Direct content layer shared by every section method. Coordinates are points from the
        /// page's bottom-left corner with y growing upward, and the Document margins do not apply
        /// here, which is why frames run from x 12 to 582 (width 570) and from y 9 up to the title
        /// at 815 on the 595 by 842 point A4 page.
        /// </summary>
        [ThreadStatic] private static PdfContentByte _cb;
        [ThreadStatic] private static ColumnText _ct;
        /// <summary>
        /// Returns the finished PDF. Requires secao.Perguntas to hold at least 68 entries, since
        /// indices up to 67 are read, and secao.AtendimentoClinica.Beneficiario for the
        /// identification box; an out-of-range index or missing object throws, which is logged and
        /// rethrown below.
        /// </summary>
        public static byte[] GerarPdf(AtendimentoSecaoProntuario secao)
        {
            try
            {
                // Margins are left, right, top and bottom in points; they only shape content added
                // through the Document, not the absolute drawing done by the section methods.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                // Binding the writer to the document before Open makes it stream everything the
                // document produces into _output.
                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);

                // Title and author are stored in the PDF's document information.
                _doc.AddTitle("Pré-Consulta");
                _doc.AddAuthor("Dratarel Tecnologia");

                _doc.Open();
                // The direct content is taken only after Open, because the writer refuses to hand
                // it out while the document is not yet open.
                _cb = writer.DirectContent;
                // This width stays in effect for every later stroke, since the graphics state is
                // never saved or restored, so all frames, rules and circle outlines come out at
                // 0.5 pt.
                _cb.SetLineWidth(.5f);
                _ct = new ColumnText(_cb);

                // Each section uses hard-coded coordinates, so this order does not move anything
                // on the page; Conteudo runs after the layout so its answer marks are painted into
                // frames that Cabecalho and HabitosDeVida have already drawn.
                Cabecalho(secao);
                HistoricoSaude(secao);
                HabitosDeVida(secao);
                SituacaoAtualSaude(secao);
                HistoricoFamiliar(secao);
                Mulheres(secao);
                Rodape(secao);

                Conteudo(secao);

                // Close writes the rest of the PDF structure, and with the writer's default
                // settings also closes _output; MemoryStream.ToArray still returns the bytes of a
                // closed stream, so it must come after Close, not before.
                _doc.Close();

                return _output.ToArray();
            }
            catch (Exception ex)
            {
                // The exception is printed to standard output, then throw; rethrows the same
                // exception with its original stack trace, so callers still see the failure.
                Console.WriteLine(ex);
                throw;
            }
        }
        /// <summary>
        /// Draws the top of the page: the title, the identification box filled from the beneficiary
        /// record, and the empty biometrics and occupational history frames whose answers Conteudo
        /// adds later.
        /// </summary>
        private static void Cabecalho(AtendimentoSecaoProntuario secao)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            // Title sits above the first frame, at y 815, close to the top edge of the 842-point
            // page.
            _cb.SetTextMatrix(215, 815);
            _cb.ShowText("ANAMNESE(PRÉ CONSULTA)");
            _cb.EndText();
            // Header bar from y 783 to 798; the identification frame below spans 723 to 783 and is
            // cut by rules at 767, 752 and 737 into four rows of 14 to 16 points.
            _cb.Rectangle(12, 783, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(230, 788);
            _cb.ShowText("DADOS DE IDENTIFICAÇÃO");
            _cb.EndText();
            _cb.Rectangle(12, 723, 570, 60);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            // Exam-type labels; Conteudo draws a circle 10 points left of each one (x 43, 155,
            // 250, 380, 480 at y 775) and fills the one selected by Perguntas[0].
            _cb.SetTextMatrix(53, 772);
            _cb.ShowText("Adminissional");
            _cb.SetTextMatrix(165, 772);
            _cb.ShowText("Periódico");
            _cb.SetTextMatrix(260, 772);
            _cb.ShowText("Mudança de Função");
            _cb.SetTextMatrix(390, 772);
            _cb.ShowText("Demissional");
            _cb.SetTextMatrix(490, 772);
            _cb.ShowText("Retorno ao Trabalho");
            _cb.EndText();
            _cb.SetColorStroke(BaseColor.Black);
            // MoveTo and LineTo make an open two-point path; ClosePathStroke adds the closing
            // segment back to the start, which retraces the same segment, so one horizontal rule
            // is drawn.
            _cb.MoveTo(12, 767);
            _cb.LineTo(582, 767);
            _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18, 757);
            // The name starts at x 18; the rest of this row from x 235 on is left for the Agência,
            // Cargo and Setor answers written by Conteudo.
            _cb.ShowText("Nome Completo: " + secao.AtendimentoClinica.Beneficiario.Nome);
            _cb.EndText();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 752);
            _cb.LineTo(582, 752);
            _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(350, 742);
            // RG and Sexo share the row with Matrícula and Admissão, which Conteudo writes at x 18
            // and 190.
            _cb.ShowText("RG: " + secao.AtendimentoClinica.Beneficiario.Rg);
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(480, 742);
            // String.ToUpper with no arguments uses the current culture's casing rules.
            _cb.ShowText("Sexo: " + secao.AtendimentoClinica.Beneficiario.Sexo.ToString().ToUpper());
            _cb.EndText();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 737);
            _cb.LineTo(582, 737);
            _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18, 727);
            // In a custom format the "/" is replaced by the current culture's date separator, so
            // the printed separator depends on the server culture.
            _cb.ShowText("Data de Nascimento: " + Convert.ToDateTime(secao.AtendimentoClinica.Beneficiario.DataNascimento).ToString("dd/MM/yyyy"));
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(145, 727);
            _cb.ShowText("Endereço: " + secao.AtendimentoClinica.Beneficiario.Logradouro);
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(335, 727);
            // Municipio and UfMunicipio are joined with " / " exactly as stored, with no check for
            // empty parts.
            _cb.ShowText("Cidade/UF: " + secao.AtendimentoClinica.Beneficiario.Municipio + " / " + secao.AtendimentoClinica.Beneficiario.UfMunicipio);
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(480, 727);
            _cb.ShowText("CEP: " + secao.AtendimentoClinica.Beneficiario.Cep);
            _cb.EndText();
            // Biometria header from y 705 to 720; the row beneath it (690 to 705) is where
            // Conteudo writes Peso, Altura, IMC, Cir. Abdominal and PA at y 695.
            _cb.Rectangle(12, 705, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(250, 708);
            _cb.ShowText("BIOMETRIA");
            _cb.EndText();
            _cb.Rectangle(12, 690, 570, 15);
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 672, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(160, 676);
            _cb.ShowText("HISTÓRIA OCUPACIONAL (APENAS PARA ADMISSIONAL)");
            _cb.EndText();
            // Occupational frame from y 597 to 672; the rules at 657, 642 and 627 leave a 30-point
            // bottom part that Conteudo splits with a rule at 612, giving five question rows in
            // all.
            _cb.Rectangle(12, 597, 570, 75);
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 657);
            _cb.LineTo(582, 657);
            _cb.ClosePathStroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 642);
            _cb.LineTo(582, 642);
            _cb.ClosePathStroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 627);
            _cb.LineTo(582, 627);
            _cb.ClosePathStroke();
        }
        /// <summary>
        /// Draws the lifestyle band: a header from 579 to 594 and a 60-point frame split by rules
        /// at 564, 549 and 534 into four rows. Only the labels of the five-doses and activity rows
        /// are drawn here; the smoking and alcohol labels, and the circles of the last three rows,
        /// come from Conteudo.
        /// </summary>
        private static void HabitosDeVida(AtendimentoSecaoProntuario secao)
        {
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 579, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(240, 584);
            _cb.ShowText("HÁBITOS DE VIDA");
            _cb.EndText();
            _cb.Rectangle(12, 519, 570, 60);
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 564);
            _cb.LineTo(582, 564);
            _cb.ClosePathStroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 549);
            _cb.LineTo(582, 549);
            _cb.ClosePathStroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 534);
            _cb.LineTo(582, 534);
            _cb.ClosePathStroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 537);
            // Five-doses row (534 to 549); its yes/no answer is Perguntas[24], marked by Conteudo
            // at y 540.
            _cb.ShowText("Nos últimos 30 dias você chegou a consumir mais de 5 doses de bebida alcoólica em uma só ocasião?");
            _cb.SetTextMatrix(520, 537);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 537);
            _cb.ShowText("Não");
            _cb.EndText();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 524);
            // The activity row's free text is Perguntas[26], while its yes/no answer is
            // Perguntas[25], marked by Conteudo at y 527.
            _cb.ShowText("Você faz atividade por pelo menos 150 minutos por semana? Se sim, qual atividade pratica? " + secao.Perguntas[26].Resposta.Truncate(50));
            _cb.SetTextMatrix(520, 524);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 524);
            _cb.ShowText("Não");
            _cb.EndText();
        }
        /// <summary>
        /// Draws the health history band: a header from 501 to 516 and a 180-point frame (321 to
        /// 501) holding twelve 15-point rows, each with a Sim/Não circle pair and a question label,
        /// most of them followed by a free-text answer.
        /// </summary>
        private static void HistoricoSaude(AtendimentoSecaoProntuario secao)
        {
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 501, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(240, 506);
            _cb.ShowText("HISTORICO DE SAÚDE");
            _cb.EndText();

            _cb.Rectangle(12, 321, 570, 180);
            _cb.Stroke();

            // posYLinha is the y of the rule under the current row. It starts at the frame top and
            // drops 15 per row, giving rules at 486, 471, ... 321.
            int posYLinha = 501;
            // contador becomes the Perguntas index of each row's yes/no answer. It rises by one
            // per row and by one more from the fourth row on, so rows read 27, 28, 29, then 31, 33
            // up to 47; the skipped even indices 30 to 48 are the free-text answers printed after
            // the labels, so the third row takes yes/no from 29 and text from 30, the fourth from
            // 31 and 32.
            int contador = 26;
            for (int i = 0; i < 12; i++)
            {
                contador++;
                if (i >= 3)
                {
                    contador++;
                }
                // The labels drawn below use fixed y values (491, 476, ... 326). These equal
                // posYLinha + 5 for each row, so changing the step or start here misaligns the
                // labels.
                posYLinha = posYLinha - 15;
                _cb.SetColorStroke(BaseColor.Black);
                _cb.MoveTo(12, posYLinha);
                _cb.LineTo(582, posYLinha);
                _cb.ClosePathStroke();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                _cb.SetTextMatrix(520, posYLinha + 4);
                _cb.ShowText("Sim");
                _cb.SetTextMatrix(560, posYLinha + 4);
                _cb.ShowText("Não");
                _cb.EndText();

                // The circle centre is at posYLinha + 7 (18 - 11), vertically centred on the
                // "Sim"/"Não" text at posYLinha + 4. x = 510 sits just left of "Sim" and x = 550 just
                // left of "Não".
                _cb.Circle(520 - 10, posYLinha + 18 - 11, 4);
                // The answer is compared as a string with case-sensitive ordinal equality, so only
                // exactly "true" or "false" marks a circle; null, empty or "True" leaves both
                // circles outlined.
                if (secao.Perguntas[contador].Resposta == "true")
                {
                    // Fill paints the circle in the current fill colour, which is never changed
                    // from the default black, so a selected answer shows as a solid dot; an
                    // unselected one is only outlined.
                    _cb.Fill();
                }
                _cb.Stroke();

                _cb.Circle(520 + 30, posYLinha + 18 - 11, 4);
                if (secao.Perguntas[contador].Resposta == "false")
                {
                    _cb.Fill();
                }
                _cb.Stroke();
            }
            _cb.Rectangle(12, 321, 570, 180);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 491);
            _cb.ShowText("Você é hipertenso e faz uso regular de medicação?");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 476);
            _cb.ShowText("Você é diabético e faz uso regular de medicação?");
            _cb.EndText();

            // Replacing null with a single space gives Truncate a non-null string. The assignment
            // writes into secao itself, so after the call the caller's object holds " " where it
            // held null; the same applies to every guard of this form in the file.
            if (secao.Perguntas[30].Resposta == null)
                secao.Perguntas[30].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 461);
            // Each label here is drawn at the row's rule plus 5, the same rows the loop above
            // marked, so this text (index 30) pairs with the yes/no circles of index 29.
            _cb.ShowText("Você tem/teve asma, bronquite ou outra doença pulmonar crônica? Se sim, qual? " + secao.Perguntas[30].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[32].Resposta == null)
                secao.Perguntas[32].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 446);
            _cb.ShowText("Já foi diagnosticado com algum distúrbio emocional? Se sim, qual? " + secao.Perguntas[32].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[34].Resposta == null)
                secao.Perguntas[34].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 431);
            _cb.ShowText("Tem alergia? Se sim, a que? " + secao.Perguntas[34].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[36].Resposta == null)
                secao.Perguntas[36].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 416);
            _cb.ShowText("Já ficou internado? Se sim, qual o motivo? " + secao.Perguntas[36].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[38].Resposta == null)
                secao.Perguntas[38].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 401);
            _cb.ShowText("Já fez alguma cirurgia? Se sim, qual? " + secao.Perguntas[38].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[40].Resposta == null)
                secao.Perguntas[40].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 386);
            _cb.ShowText("Já teve alguma fratura? Se sim, qual? " + secao.Perguntas[40].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[42].Resposta == null)
                secao.Perguntas[42].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 371);
            _cb.ShowText("Você já teve problemas na coluna? Se sim, quando? " + secao.Perguntas[42].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[44].Resposta == null)
                secao.Perguntas[44].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 356);
            _cb.ShowText("Você já teve problemas ortopédicos nos membros superiores? Se sim, quando ?" + secao.Perguntas[44].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[46].Resposta == null)
                secao.Perguntas[46].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 341);
            _cb.ShowText("Você já teve problemas ortopédicos nos membros inferiores? Se sim, quando ?" + secao.Perguntas[46].Resposta.Truncate(50));
            _cb.EndText();

            if (secao.Perguntas[48].Resposta == null)
                secao.Perguntas[48].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 326);
            // Last row, 321 to 336, sits on the bottom edge of the frame; its yes/no answer is
            // index 47 and its text index 48.
            _cb.ShowText("Você toma medicamentos regularmente (inclusive anticoncepcional)? Se sim, qual (is)? " + secao.Perguntas[48].Resposta.Truncate(50));
            _cb.EndText();
        }
        /// <summary>
        /// Draws the current-health band below the health history frame: a header from 303 to 318,
        /// a frame from 198 to 303 whose top row holds a bold lead-in, and six yes/no rows beneath
        /// it.
        /// </summary>
        private static void SituacaoAtualSaude(AtendimentoSecaoProntuario secao)
        {
            // Starts 33 points below the health-history frame bottom at 321, so the first rule is
            // at 288 under the lead-in row; each loop step drops 15, giving rules at 273, 258,
            // 243, 228, 213 and 198.
            int posYLinha = 321 - 33;
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, posYLinha);
            _cb.LineTo(582, posYLinha);
            _cb.ClosePathStroke();

            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 303, 570, 15);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(240, 308);
            _cb.ShowText("SITUAÇÃO ATUAL DE SAÚDE");
            _cb.EndText();

            // The counter runs 49, 50, 51, 53, 55, 56: on reaching 52 or 54 it steps once more,
            // because those two indices hold the "onde?" text printed after the third and fourth
            // labels rather than yes/no answers.
            int contador = 48;
            for (int i = 0; i < 6; i++)
            {
                contador++;
                if (contador == 52 || contador == 54)
                {
                    contador++;
                }
                posYLinha = posYLinha - 15;

                _cb.SetColorStroke(BaseColor.Black);
                _cb.MoveTo(12, posYLinha);
                _cb.LineTo(582, posYLinha);
                _cb.ClosePathStroke();
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                _cb.SetTextMatrix(520, posYLinha + 4);
                _cb.ShowText("Sim");
                _cb.SetTextMatrix(560, posYLinha + 4);
                _cb.ShowText("Não");
                _cb.EndText();

                // Same circle geometry as in HistoricoSaude: centre 7 points above the row's rule,
                // at x 510 for Sim and 550 for Não.
                _cb.Circle(520 - 10, posYLinha + 18 - 11, 4);
                if (secao.Perguntas[contador].Resposta == "true")
                {
                    _cb.Fill();
                }
                _cb.Stroke();

                _cb.Circle(520 + 30, posYLinha + 18 - 11, 4);
                if (secao.Perguntas[contador].Resposta == "false")
                {
                    _cb.Fill();
                }
                _cb.Stroke();

            }
            _cb.Rectangle(12, 198, 570, 105);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(18, 293);
            // The lead-in row (288 to 303) carries no answer; the six question labels below sit 5
            // points above the loop's rules, from 278 down to 203.
            _cb.ShowText("Nas duas últimas semanas você: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 278);
            _cb.ShowText("Teve pouco interesse ou prazer em realizar suas atividades habituais?");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 263);
            _cb.ShowText("Sentiu-se deprimido, triste ou sem esperança?");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 248);
            // Free text from index 52, the row whose yes/no answer the loop read from 51; the next
            // label pairs 54 with 53 the same way.
            _cb.ShowText("Sentiu dores ou desconforto nas costas ou no pescoço? Se sim, onde?  " + secao.Perguntas[52].Resposta.Truncate(30));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 233);
            _cb.ShowText("Sentiu dores ou desconforto nos ombros, punhos, cotovelos ou nas mãos? Se sim, onde?  " + secao.Perguntas[54].Resposta.Truncate(30));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 218);
            _cb.ShowText("Sentiu dores nas pernas?");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 203);
            _cb.ShowText("Sentiu formigamento nas mãos?");
            _cb.EndText();
        }
        /// <summary>
        /// Draws the family history band: a header from 180 to 195 and a 30-point frame split at
        /// 165 into a bold prompt row and a row of six conditions, each with a circle driven by the
        /// multi-check list of Perguntas[57], plus free text from Perguntas[58] after "Outras".
        /// </summary>
        private static void HistoricoFamiliar(AtendimentoSecaoProntuario secao)
        {
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 180, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(240, 185);
            _cb.ShowText("HISTÓRICO FAMILIAR");
            _cb.EndText();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 150, 570, 30);
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 150 + 15);
            _cb.LineTo(582, 150 + 15);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);
            _cb.SetTextMatrix(18, 170);
            _cb.ShowText("Existem na sua família (Pai, Mãe e/ou irmãos) casos conhecidos de: ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(33, 155);
            _cb.ShowText("Diabetes");
            _cb.SetTextMatrix(100, 155);
            _cb.ShowText("Hipertensão Arterial");
            _cb.SetTextMatrix(200, 155);
            _cb.ShowText("Doenças do Coração");
            _cb.SetTextMatrix(300, 155);
            _cb.ShowText("Câncer");
            _cb.SetTextMatrix(370, 155);
            _cb.ShowText("Doenças Psiquiátricas");
            _cb.SetTextMatrix(485, 155);
            // The "Outras" text starts at x 485, so little room is left before the frame edge at
            // 582; its circle is the sixth one below.
            _cb.ShowText("Outras: " + secao.Perguntas[58].Resposta.Truncate(25));
            _cb.EndText();

            // The list is read by position: entries 0 to 5 match Diabetes, Hipertensão, Doenças do
            // Coração, Câncer, Doenças Psiquiátricas and Outras in that order. An empty list
            // leaves all six circles outlined; a non-empty list needs at least six entries, or the
            // List indexer throws ArgumentOutOfRangeException.
            List<MultiCheckViewModel> perguntaMulti1 = secao.Perguntas[57].TipoRespostaProntuarioConfiguracaoMultiCheck;
            // Each circle sits 10 points left of its label (23 for 33, 90 for 100, 190 for 200,
            // 290 for 300, 360 for 370, 475 for 485) and 2 points above the text baseline at 155.
            _cb.Circle(12 + 11, 155 + 2, 4);
            if (perguntaMulti1.Count > 0)
            {
                if (perguntaMulti1[0].Resposta) { _cb.Fill(); }
            }
            _cb.Stroke();

            _cb.Circle(78 + 12, 155 + 2, 4);
            if (perguntaMulti1.Count > 0)
            {
                if (perguntaMulti1[1].Resposta) { _cb.Fill(); }
            }
            _cb.Stroke();

            _cb.Circle(178 + 12, 155 + 2, 4);
            if (perguntaMulti1.Count > 0)
            {
                if (perguntaMulti1[2].Resposta) { _cb.Fill(); }
            }
            _cb.Stroke();

            _cb.Circle(278 + 12, 155 + 2, 4);
            if (perguntaMulti1.Count > 0)
            {
                if (perguntaMulti1[3].Resposta) { _cb.Fill(); }
            }
            _cb.Stroke();

            _cb.Circle(348 + 12, 155 + 2, 4);
            if (perguntaMulti1.Count > 0)
            {
                if (perguntaMulti1[4].Resposta) { _cb.Fill(); }
            }
            _cb.Stroke();

            _cb.Circle(462 + 13, 155 + 2, 4);
            if (perguntaMulti1.Count > 0)
            {
                if (perguntaMulti1[5].Resposta) { _cb.Fill(); }
            }
            _cb.Stroke();
        }
        /// <summary>
        /// Draws the women-only band: a header from 132 to 147 and a 75-point frame (57 to 132) of
        /// five 15-point rows with childbirth, abortion, breast, menstruation and exam questions.
        /// GerarPdf calls it for every form, whatever the Sexo shown in the header.
        /// </summary>
        private static void Mulheres(AtendimentoSecaoProntuario secao)
        {
            int posY = 132;
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, posY, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 10);
            _cb.SetTextMatrix(240, posY + 5);
            _cb.ShowText("SOMENTE PARA MULHERES");
            _cb.EndText();

            // The loop draws the five row rules at 117, 102, 87, 72 and 57. Only on i == 1 is posY
            // 102, the row whose label at 107 asks about abortions, so its Sim/Não circles at y
            // 109 read Perguntas[61] while the count comes from Perguntas[62].
            for (int i = 0; i < 5; i++)
            {
                posY = posY - 15;
                _cb.SetColorStroke(BaseColor.Black);
                _cb.MoveTo(12, posY);
                _cb.LineTo(582, posY);
                _cb.ClosePathStroke();

                if (i == 1)
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                    _cb.SetTextMatrix(520, posY + 4);
                    _cb.ShowText("Sim");
                    _cb.SetTextMatrix(560, posY + 4);
                    _cb.ShowText("Não");
                    _cb.EndText();

                    _cb.Circle(520 - 10, posY + 7, 4);
                    if (secao.Perguntas[61].Resposta == "true") { _cb.Fill(); }
                    _cb.Stroke();

                    _cb.Circle(520 + 30, posY + 7, 4);
                    if (secao.Perguntas[61].Resposta == "false") { _cb.Fill(); }
                    _cb.Stroke();
                }
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 122);
            _cb.ShowText("Você já realizou algum parto? ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(138, 122);
            _cb.ShowText("Não");
            _cb.SetTextMatrix(190, 122);
            _cb.ShowText("Normal");
            _cb.SetTextMatrix(252, 122);
            _cb.ShowText("Cesárea");
            _cb.EndText();

            // Childbirth answer in Perguntas[59]: "0", "1" and "2" fill the circle 10 points left
            // of Não, Normal and Cesárea; any other value leaves all three empty. The y of 124 is
            // 2 points above the text baseline at 122.
            _cb.Circle(116 + 12, 108 + 16, 4);
            if (secao.Perguntas[59].Resposta == "0") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(168 + 12, 108 + 16, 4);
            if (secao.Perguntas[59].Resposta == "1") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(230 + 12, 108 + 16, 4);
            if (secao.Perguntas[59].Resposta == "2") { _cb.Fill(); }
            _cb.Stroke();


            // Number of children is free text in Perguntas[60], printed on the same row as the
            // childbirth choice, from x 360.
            if (secao.Perguntas[60].Resposta == null)
                secao.Perguntas[60].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(360, 122);
            _cb.ShowText("Tem quantos filhos? " + secao.Perguntas[60].Resposta.Truncate(30));
            _cb.EndText();

            if (secao.Perguntas[62].Resposta == null)
                secao.Perguntas[62].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 107);
            _cb.ShowText("Você já teve abortos? Se sim, quantos? " + secao.Perguntas[62].Resposta.Truncate(25));
            _cb.EndText();

            if (secao.Perguntas[63].Resposta == null)
                secao.Perguntas[63].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            // Breast-problem text starts at x 18 and the menstruation date at x 260, on the same
            // row.
            _cb.SetTextMatrix(18, 92);
            _cb.ShowText("Você já teve problemas de mama? " + secao.Perguntas[63].Resposta.Truncate(30));
            _cb.EndText();

            // This line is skipped entirely when the answer is null or blank. Any other value must
            // be parseable by Convert.ToDateTime under the current culture, or generation throws.
            if (!string.IsNullOrWhiteSpace(secao.Perguntas[64].Resposta))
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                _cb.SetTextMatrix(260, 92);
                _cb.ShowText("Data da última menstruação: " + Convert.ToDateTime(secao.Perguntas[64].Resposta).ToString("dd/MM/yyyy"));
                _cb.EndText();
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 77);
            _cb.ShowText("Quando realizou o último exame preventivo com ginecologista? ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(320, 77);
            _cb.ShowText("Menos de 1 ano");
            _cb.SetTextMatrix(420, 77);
            _cb.ShowText("Entre 1 e 2 anos");
            _cb.SetTextMatrix(520, 77);
            _cb.ShowText("Mais de 2 anos");
            _cb.EndText();

            // Preventive exam answer in Perguntas[65]: "0", "1", "2" mark less than one year, one
            // to two years and more than two years, at x 310, 410 and 510, 10 points left of each
            // label.
            _cb.Circle(310, 80, 4);
            if (secao.Perguntas[65].Resposta == "0") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(310 + 100, 80, 4);
            if (secao.Perguntas[65].Resposta == "1") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(310 + 200, 80, 4);
            if (secao.Perguntas[65].Resposta == "2") { _cb.Fill(); }
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 62);
            _cb.ShowText("Quando realizou o último exame de mamografia? ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(243, 62);
            _cb.ShowText("Nunca");
            _cb.SetTextMatrix(320, 62);
            _cb.ShowText("Menos de 1 ano");
            _cb.SetTextMatrix(420, 62);
            _cb.ShowText("Entre 1 e 2 anos");
            _cb.SetTextMatrix(520, 62);
            _cb.ShowText("Mais de 2 anos");
            _cb.EndText();

            // Mammography adds "Nunca" as code "0", so the codes shift relative to the preventive
            // exam: here "1" means less than one year, "2" one to two years and "3" more than two
            // years.
            _cb.Circle(233, 65, 4);
            if (secao.Perguntas[66].Resposta == "0") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(310, 65, 4);
            if (secao.Perguntas[66].Resposta == "1") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(310 + 100, 65, 4);
            if (secao.Perguntas[66].Resposta == "2") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(310 + 200, 65, 4);
            if (secao.Perguntas[66].Resposta == "3") { _cb.Fill(); }
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);
            // The outer frame around the five rows is stroked last, over the rules already drawn.
            _cb.Rectangle(12, 57, 570, 75);
            _cb.Stroke();
        }
        /// <summary>
        /// Draws the footer: the self-rated health question with its five options inside the
        /// 15-point bar from 39 to 54, then a 30-point frame (9 to 39) holding the declaration, the
        /// date and the signature line.
        /// </summary>
        private static void Rodape(AtendimentoSecaoProntuario secao)
        {
            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 39, 570, 15);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(18, 44);
            _cb.ShowText("como você avalia a sua saúde?");
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            _cb.Rectangle(12, 9, 570, 30);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(183, 44);
            _cb.ShowText("Muito Boa");
            _cb.SetTextMatrix(270, 44);
            _cb.ShowText("Boa");
            _cb.SetTextMatrix(340, 44);
            _cb.ShowText("Regular");
            _cb.SetTextMatrix(440, 44);
            _cb.ShowText("Ruim");
            _cb.SetTextMatrix(520, 44);
            _cb.ShowText("Muito Ruim");
            _cb.EndText();

            // Self-rated health in Perguntas[67]: "0" to "4" map to Muito Boa, Boa, Regular, Ruim
            // and Muito Ruim, with circles at x 173, 260, 330, 430 and 510, each 10 points left of
            // its label.
            _cb.Circle(173, 47, 4);
            if (secao.Perguntas[67].Resposta == "0") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(173 + 87, 47, 4);
            if (secao.Perguntas[67].Resposta == "1") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(173 + 157, 47, 4);
            if (secao.Perguntas[67].Resposta == "2") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(173 + 257, 47, 4);
            if (secao.Perguntas[67].Resposta == "3") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(173 + 337, 47, 4);
            if (secao.Perguntas[67].Resposta == "4") { _cb.Fill(); }
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(18, 29);
            _cb.ShowText("Declaro serem verdadeiras as respostas acima assinaladas.");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18, 14);
            // Uses the machine's local clock at generation time, not any date from secao, and
            // reads DateTime.Now three times. Day and month are not zero-padded, so day 5 of month
            // 3 prints as "5   /   3".
            _cb.ShowText("Data: " + DateTime.Now.Day.ToString() + "   /   " + DateTime.Now.Month.ToString() + "   /   " + DateTime.Now.Year.ToString() + ".");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(290, 14);
            _cb.ShowText("Assinatura: ");
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Black);
            // Signature line from x 350 to 545 on the baseline y 14 of the "Assinatura:" label.
            _cb.MoveTo(350, 14);
            _cb.LineTo(582 - 37, 14);
            _cb.ClosePathStroke();


        }





        /// <summary>
        /// Paints the answers held in Perguntas[0] to [25] into the header, biometrics,
        /// occupational and lifestyle frames drawn earlier: choice and yes/no answers as circles,
        /// free text after labels. Every free-text field is passed its own Truncate limit, and null
        /// answers are first replaced with " " in secao.
        /// </summary>
        private static void Conteudo(AtendimentoSecaoProntuario secao)
        {
            // Exam type in Perguntas[0]: "0" to "4" fill the circle 10 points left of
            // Adminissional, Periódico, Mudança de Função, Demissional and Retorno ao Trabalho;
            // the centre at 775 is 3 points above the label baseline at 772.
            _cb.Circle(31 + 12, 775, 4);
            if (secao.Perguntas[0].Resposta == "0") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(32 + 123, 775, 4);
            if (secao.Perguntas[0].Resposta == "1") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(32 + 218, 775, 4);
            if (secao.Perguntas[0].Resposta == "2") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(32 + 348, 775, 4);
            if (secao.Perguntas[0].Resposta == "3") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(32 + 448, 775, 4);
            if (secao.Perguntas[0].Resposta == "4") { _cb.Fill(); }
            _cb.Stroke();

            if (secao.Perguntas[1].Resposta == null)
                secao.Perguntas[1].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(235, 757);
            // Agência, Cargo and Setor go on the name row (y 757) at x 235, 375 and 490, with
            // limits 27, 21 and 17.
            _cb.ShowText("Agência: " + secao.Perguntas[1].Resposta.Truncate(27));
            _cb.EndText();

            if (secao.Perguntas[2].Resposta == null)
                secao.Perguntas[2].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(375, 757);
            _cb.ShowText("Cargo: " + secao.Perguntas[2].Resposta.Truncate(21));
            _cb.EndText();

            if (secao.Perguntas[3].Resposta == null)
                secao.Perguntas[3].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(490, 757);
            _cb.ShowText("Setor: " + secao.Perguntas[3].Resposta.Truncate(17));
            _cb.EndText();

            if (secao.Perguntas[4].Resposta == null)
                secao.Perguntas[4].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18, 742);
            _cb.ShowText("Matrícula: " + secao.Perguntas[4].Resposta.Truncate(27));
            _cb.EndText();

            if (secao.Perguntas[5].Resposta == null)
                secao.Perguntas[5].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(190, 742);
            _cb.ShowText("Admissão: " + secao.Perguntas[5].Resposta.Truncate(27));
            _cb.EndText();

            if (secao.Perguntas[6].Resposta == null)
                secao.Perguntas[6].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18, 695);
            // Biometrics row at y 695, inside the 690 to 705 row under the Biometria header;
            // indices 6 to 10 are Peso, Altura, IMC, Cir. Abdominal and PA, each passed limit 17.
            _cb.ShowText("Peso: " + secao.Perguntas[6].Resposta.Truncate(17));
            _cb.EndText();

            if (secao.Perguntas[7].Resposta == null)
                secao.Perguntas[7].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18 + 112, 695);
            _cb.ShowText("Altura: " + secao.Perguntas[7].Resposta.Truncate(17));
            _cb.EndText();

            if (secao.Perguntas[8].Resposta == null)
                secao.Perguntas[8].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(18 + 217, 695);
            _cb.ShowText("IMC: " + secao.Perguntas[8].Resposta.Truncate(17));
            _cb.EndText();

            if (secao.Perguntas[9].Resposta == null)
                secao.Perguntas[9].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(335, 695);
            _cb.ShowText("Cir. Abdominal: " + secao.Perguntas[9].Resposta.Truncate(17));
            _cb.EndText();

            if (secao.Perguntas[10].Resposta == null)
                secao.Perguntas[10].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);
            _cb.SetTextMatrix(490, 695);
            _cb.ShowText("PA: " + secao.Perguntas[10].Resposta.Truncate(17));
            _cb.EndText();

            if (secao.Perguntas[11].Resposta == null)
                secao.Perguntas[11].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 662);
            // Questions 11 to 19 fill the occupational rows at 662, 647, 632, 617 and 602. The
            // first row has text only; from the second on, the yes/no answer is at the even index
            // and its text at the next odd one: 12/13, 14/15, 16/17, 18/19.
            _cb.ShowText("Já teve outros empregos? Se sim, por favor cite empresas/cargos onde trabalhou anteriormente: " + secao.Perguntas[11].Resposta.Truncate(65));
            _cb.EndText();

            if (secao.Perguntas[13].Resposta == null)
                secao.Perguntas[13].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 647);
            _cb.ShowText("Possui outros empregos atualmente? Se sim, qual? " + secao.Perguntas[13].Resposta.Truncate(65));
            _cb.SetTextMatrix(520, 647);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 647);
            _cb.ShowText("Não");
            _cb.EndText();
            // Circle centre is the text baseline plus 3 (plus 2 on the last row), putting the
            // 4-point circle near mid-height of the 7-point "Sim" and "Não".
            _cb.Circle(520 - 10, 647 + 3, 4);
            if (secao.Perguntas[12].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(520 + 30, 647 + 3, 4);
            if (secao.Perguntas[12].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();

            if (secao.Perguntas[15].Resposta == null)
                secao.Perguntas[15].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 632);
            _cb.ShowText("Realiza atividades pararelas/escolares? Se sim, qual(is)? " + secao.Perguntas[15].Resposta.Truncate(75));
            _cb.SetTextMatrix(520, 632);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 632);
            _cb.ShowText("Não");
            _cb.EndText();

            _cb.Circle(520 - 10, 632 + 3, 4);
            if (secao.Perguntas[14].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(520 + 30, 632 + 3, 4);
            if (secao.Perguntas[14].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();

            // Splits the 30-point bottom part of the occupational frame into the rows labelled at
            // 617 and 602.
            _cb.SetColorStroke(BaseColor.Black);
            _cb.MoveTo(12, 612);
            _cb.LineTo(582, 612);
            _cb.ClosePathStroke();

            if (secao.Perguntas[17].Resposta == null)
                secao.Perguntas[17].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 617);
            _cb.ShowText("Perdeu dias de trabalho por alguma enfermidade? Se sim, qual? " + secao.Perguntas[17].Resposta.Truncate(65));
            _cb.SetTextMatrix(520, 617);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 617);
            _cb.ShowText("Não");
            _cb.EndText();
            _cb.Circle(520 - 10, 617 + 3, 4);
            if (secao.Perguntas[16].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(520 + 30, 617 + 3, 4);
            if (secao.Perguntas[16].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();

            if (secao.Perguntas[19].Resposta == null)
                secao.Perguntas[19].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 602);
            _cb.ShowText("Já se acidentou ou desenvolveu uma doença relacionada ao trabalho? Se sim, qual? " + secao.Perguntas[19].Resposta.Truncate(55));
            _cb.SetTextMatrix(520, 602);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 602);
            _cb.ShowText("Não");
            _cb.EndText();
            _cb.Circle(520 - 10, 602 + 2, 4);
            if (secao.Perguntas[18].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(520 + 30, 602 + 2, 4);
            if (secao.Perguntas[18].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();

            if (secao.Perguntas[20].Resposta == null)
                secao.Perguntas[20].Resposta = " ";
            if (secao.Perguntas[21].Resposta == null)
                secao.Perguntas[21].Resposta = " ";
            if (secao.Perguntas[22].Resposta == null)
                secao.Perguntas[22].Resposta = " ";
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 569);
            // Smoking row (564 to 579): three free-text answers from indices 20, 21 and 22 on one
            // line at x 18, 208 and 398, with limits 10, 25 and 30; this row has no circles.
            _cb.ShowText("Você fuma? Se sim, quantos cigarros por dia? " + secao.Perguntas[20].Resposta.Truncate(10));
            _cb.SetTextMatrix(18 + 190, 569);
            _cb.ShowText("Há quantos anos? " + secao.Perguntas[21].Resposta.Truncate(25));
            _cb.SetTextMatrix(18 + 380, 569);
            _cb.ShowText("É ex-tabagista? " + secao.Perguntas[22].Resposta.Truncate(30));
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(18, 553);
            _cb.ShowText("Você ingere bebida alcóolica?");
            _cb.SetTextMatrix(520, 553);
            _cb.ShowText("Sim");
            _cb.SetTextMatrix(560, 553);
            _cb.ShowText("Não");
            _cb.EndText();
            // The three circle pairs from here on, at y 559, 540 and 527, mark the alcohol,
            // five-doses and activity rows of the lifestyle frame with answers 23, 24 and 25; the
            // labels of the last two rows are drawn by HabitosDeVida.
            _cb.Circle(520 - 10, 553 + 6, 4);
            if (secao.Perguntas[23].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(520 + 30, 553 + 6, 4);
            if (secao.Perguntas[23].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(520 - 10, 553 - 13, 4);
            if (secao.Perguntas[24].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(520 + 30, 553 - 13, 4);
            if (secao.Perguntas[24].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();

            _cb.Circle(520 - 10, 553 - 26, 4);
            if (secao.Perguntas[25].Resposta == "true") { _cb.Fill(); }
            _cb.Stroke();
            _cb.Circle(520 + 30, 553 - 26, 4);
            if (secao.Perguntas[25].Resposta == "false") { _cb.Fill(); }
            _cb.Stroke();
        }
    }
}
