/*
 * Renders one consultation guide for an Atendimento as a landscape A4 PDF in memory and returns
 * its bytes. The constructor creates the document, attaches a PdfWriter over a MemoryStream, opens
 * the document and keeps the writer's direct content layer. GerarPdf then has ProcessaReport draw
 * every box, label and value at fixed page coordinates on that layer, closes the document and
 * copies out the stream. The document, stream and content layer are instance state shared by all
 * three methods, and GerarPdf closes the document, so each instance produces one PDF. Exceptions
 * raised while drawing or closing do not propagate; they become a false result with bytes from
 * PdfUtil.GerarPdf.
 */
using System;
using System.IO;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs;

/// <summary>
/// Draws all content straight onto the writer's content layer at absolute coordinates. Coordinates
/// are in points with the origin at the bottom-left corner, and the rotated A4 page is about 842
/// wide by 595 high, so a larger y means higher on the page.
/// </summary>
internal class GuiaConsultaPdf
{
    /// <summary>
    /// Created and opened in the constructor and closed in GerarPdf; anything drawn after that
    /// close is not part of the returned bytes.
    /// </summary>
    private iTextSharp.text.Document _doc;
    /// <summary>
    /// Receives the PDF bytes that the writer produces and is read with ToArray once the document
    /// is closed.
    /// </summary>
    private MemoryStream _output;
    /// <summary>
    /// The writer's direct content, taken after Open; every line, fill and text run in
    /// ProcessaReport goes through it.
    /// </summary>
    private readonly iTextSharp.text.pdf.PdfContentByte _cb;

    /// <summary>
    /// The order of steps matters: GetInstance must bind the writer before Open, and the metadata
    /// calls come before Open so they land in the output. The margins (left 30, right 30, top 50,
    /// bottom 30) only affect flowing content such as the logo added with _doc.Add; direct-content
    /// drawing ignores them.
    /// </summary>
    public GuiaConsultaPdf()
    {
        _doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 30, 30, 50, 30);
        _output = new MemoryStream();
        iTextSharp.text.pdf.PdfWriter pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(_doc, _output);
        _doc.AddTitle("Guia de Consulta");
        _doc.AddAuthor("Pelnerex Tecnologia");
        _doc.Open();
        _cb = pdfWriter.DirectContent;
        _cb.SetLineWidth(0.5f);
    }

    /// <summary>
    /// Returns true with the finished PDF, or false with whatever PdfUtil.GerarPdf builds from the
    /// caught exception; pdfByteArray is assigned on both paths, as the out parameter requires.
    /// </summary>
    public bool GerarPdf(Pelnerex.LorlaTec.Dominio.Entidades.Atendimento atendimento, out byte[] pdfByteArray)
    {
        try
        {
            ProcessaReport(atendimento);
            // Close writes the remaining PDF structure into _output, so the bytes are incomplete
            // until this call returns.
            _doc.Close();
            // MemoryStream.ToArray still returns the buffer even if closing the document has also
            // closed the stream.
            pdfByteArray = _output.ToArray();
            return true;
        }
        catch (Exception ex)
        {
            pdfByteArray = Pelnerex.Pdf.Dominio.PdfUtil.GerarPdf(ex);
            return false;
        }
    }

    /// <summary>
    /// Every field follows the same pattern: a 25-point-tall stroked rectangle, a bold 7-point
    /// label 7 points below its top edge, and a regular 9-point value 5 points above its bottom
    /// edge. For example, the box from y 475 to 500 gets its label at 493 and its value at 480.
    /// Gray bands 10 points tall, spanning x 30 to 810, head each section.
    /// </summary>
    private void ProcessaReport(Pelnerex.LorlaTec.Dominio.Entidades.Atendimento atendimento)
    {
        // The null-conditional chain yields null when any link or the image is missing, and null >
        // 0 is false, so the logo is skipped for a null or zero-length image.
        if (atendimento.GuiaConsulta.BeneficiarioConvenio?.Convenio?.Imagem?.Length > 0)
        {
            var logo = iTextSharp.text.Image.GetInstance(atendimento.GuiaConsulta.BeneficiarioConvenio.Convenio.Imagem);
            // Scales the image to 30 percent of its natural size before placing it.
            logo.ScalePercent(30f);
            // Places the image's lower-left corner at (10, 540), near the top-left of a page about
            // 595 points high.
            logo.SetAbsolutePosition(10F, 540F);
            _doc.Add(logo);
        }

        // Text is painted with the fill colour, so black is set here before the first label is
        // drawn.
        _cb.SetColorFill(iTextSharp.text.BaseColor.Black);
        _cb.SetLineWidth(0.5f);
        // Every font and matrix change sits inside a BeginText/EndText pair, because the content
        // stream only accepts those operators within a text block.
        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        // The text matrix fixes the baseline start of the next ShowText; here it is the top-right
        // corner, beside the guide number.
        _cb.SetTextMatrix(600f, 565);
        _cb.ShowText("2- Nº Guia no Prestador");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 14);
        _cb.SetTextMatrix(685f, 563);
        _cb.ShowText(atendimento.GuiaConsulta.NumeroGuiaPrestador ?? string.Empty);
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 15);
        _cb.SetTextMatrix(345f, 538);
        _cb.ShowText("GUIA DE CONSULTA");
        _cb.EndText();

        // MoveTo, three LineTo calls and ClosePathStroke trace and outline a rectangle; the fourth
        // side comes from closing the path.
        _cb.MoveTo(30, 475);
        _cb.LineTo(120, 475);
        _cb.LineTo(120, 500);
        _cb.LineTo(30, 500);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 493);
        _cb.ShowText("1 - Registro ANS");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 480);
        // Empty when ContratadoConvenio is null, but Convenio is dereferenced without a guard, so
        // a contracted link without a Convenio throws and GerarPdf returns false.
        _cb.ShowText(atendimento.GuiaConsulta.ContratadoConvenio?.Convenio.RegistroAns ?? string.Empty);
        _cb.EndText();

        _cb.SetColorFill(iTextSharp.text.BaseColor.LightGray);
        _cb.MoveTo(130, 475);
        _cb.LineTo(470, 475);
        _cb.LineTo(470, 500);
        _cb.LineTo(130, 500);
        _cb.ClosePathStroke();
        _cb.SetColorFill(iTextSharp.text.BaseColor.Black);
        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(135f, 493);
        _cb.ShowText("3 - Número da Guia Atribuído pela Operadora");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(140f, 480);
        _cb.ShowText(atendimento.GuiaConsulta.NumeroGuiaOperadora ?? string.Empty);
        _cb.EndText();

        // Fill without a stroke gives the borderless gray header band; resetting the fill to black
        // right after keeps the following label from being drawn in gray.
        _cb.SetColorFill(iTextSharp.text.BaseColor.LightGray);
        _cb.MoveTo(30, 460);
        _cb.LineTo(810, 460);
        _cb.LineTo(810, 470);
        _cb.LineTo(30, 470);
        _cb.Fill();
        _cb.SetColorFill(iTextSharp.text.BaseColor.Black);

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 463);
        _cb.ShowText("Dados do Beneficiário");
        _cb.EndText();

        _cb.MoveTo(30, 430);
        _cb.LineTo(400, 430);
        _cb.LineTo(400, 455);
        _cb.LineTo(30, 455);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 447);
        _cb.ShowText("4 - Número da Carteira");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 435);
        _cb.ShowText(atendimento.GuiaConsulta.BeneficiarioConvenio?.NumeroCartao ?? string.Empty);
        _cb.EndText();

        // The corner order differs from the other boxes, but it traces the same closed rectangle,
        // spanning x 410 to 550.
        _cb.MoveTo(550, 430);
        _cb.LineTo(410, 430);
        _cb.LineTo(410, 455);
        _cb.LineTo(550, 455);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(415f, 447);
        _cb.ShowText("5 - Validade da Carteira");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(420f, 435);
        // A null card or a null validity date both print as empty; otherwise "d" formats the date
        // with the current culture's short date pattern.
        _cb.ShowText(atendimento.GuiaConsulta.BeneficiarioConvenio?.ValidadeCartao?.ToString("d") ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(690, 430);
        _cb.LineTo(560, 430);
        _cb.LineTo(560, 455);
        _cb.LineTo(690, 455);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(565f, 447);
        _cb.ShowText("6 - Atendimento a RN (Sim ou Não)");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(570f, 435);
        // The boolean is printed as "Sim" or "Não" and never left blank.
        _cb.ShowText(atendimento.GuiaConsulta.AtendimentoRn ? "Sim" : "Não");
        _cb.EndText();

        _cb.MoveTo(30, 400);
        _cb.LineTo(470, 400);
        _cb.LineTo(470, 425);
        _cb.LineTo(30, 425);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 418);
        _cb.ShowText("7 - Nome");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 405);
        // Beneficiario and Nome are used without null handling, so a guide with no beneficiary
        // ends in the catch branch of GerarPdf instead of printing a blank.
        _cb.ShowText(atendimento.GuiaConsulta.Beneficiario.Nome);
        _cb.EndText();

        _cb.MoveTo(810, 400);
        _cb.LineTo(480, 400);
        _cb.LineTo(480, 425);
        _cb.LineTo(810, 425);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(485f, 418);
        _cb.ShowText("8 - Cartão Nacional de Saúde");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(490f, 405);
        _cb.ShowText(atendimento.GuiaConsulta.Beneficiario.NumeroCns ?? string.Empty);
        _cb.EndText();

        _cb.SetColorFill(iTextSharp.text.BaseColor.LightGray);
        _cb.MoveTo(30, 385);
        _cb.LineTo(810, 385);
        _cb.LineTo(810, 395);
        _cb.LineTo(30, 395);
        _cb.Fill();
        _cb.SetColorFill(iTextSharp.text.BaseColor.Black);

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 388);
        _cb.ShowText("Dados do Contratado");
        _cb.EndText();

        _cb.MoveTo(30, 355);
        _cb.LineTo(250, 355);
        _cb.LineTo(250, 380);
        _cb.LineTo(30, 380);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 373);
        _cb.ShowText("9 - Código na Operadora");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 360);
        _cb.ShowText(atendimento.GuiaConsulta.ContratadoConvenio?.CodigoNaOperadora ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(260, 355);
        _cb.LineTo(650, 355);
        _cb.LineTo(650, 380);
        _cb.LineTo(260, 380);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(265f, 373);
        _cb.ShowText("10 - Nome do Contratado");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(270f, 360);
        // Only ContratadoConvenio is guarded; a null Contratado under a present link throws.
        _cb.ShowText(atendimento.GuiaConsulta.ContratadoConvenio?.Contratado.Nome ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(810, 355);
        _cb.LineTo(660, 355);
        _cb.LineTo(660, 380);
        _cb.LineTo(810, 380);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(665f, 373);
        _cb.ShowText("11 - Código CNES");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(670f, 360);
        _cb.ShowText(atendimento.GuiaConsulta.ContratadoConvenio?.Contratado.Cnes ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(30, 325);
        _cb.LineTo(330, 325);
        _cb.LineTo(330, 350);
        _cb.LineTo(30, 350);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 343);
        _cb.ShowText("12 - Nome do Profissional Executante");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 330);
        // Casting null gives null, which prints as empty, but a ProfissionalExecutante that is not
        // a UsuarioMed raises InvalidCastException before ?.Nome is reached.
        _cb.ShowText(((Pelnerex.LorlaTec.Dominio.Entidades.UsuarioMed)atendimento.GuiaConsulta.ProfissionalExecutante)?.Nome ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(340, 325);
        _cb.LineTo(450, 325);
        _cb.LineTo(450, 350);
        _cb.LineTo(340, 350);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(345f, 343);
        _cb.ShowText("13 - Conselho Profissional");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(350f, 330);
        _cb.ShowText(atendimento.GuiaConsulta.ProfissionalExecutante?.ConselhoProfissional?.Sigla ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(460, 325);
        _cb.LineTo(590, 325);
        _cb.LineTo(590, 350);
        _cb.LineTo(460, 350);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(465f, 343);
        _cb.ShowText("14 - Número do Conselho");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(470f, 330);
        _cb.ShowText(atendimento.GuiaConsulta.ProfissionalExecutante?.NumeroConselhoProfissional ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(600, 325);
        _cb.LineTo(690, 325);
        _cb.LineTo(690, 350);
        _cb.LineTo(600, 350);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(605f, 343);
        _cb.ShowText("15 - UF");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(610f, 330);
        _cb.ShowText(atendimento.GuiaConsulta.ProfissionalExecutante?.UfConselho?.Sigla ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(700, 325);
        _cb.LineTo(810, 325);
        _cb.LineTo(810, 350);
        _cb.LineTo(700, 350);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(705f, 343);
        _cb.ShowText("16 - Código CBO");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(710f, 330);
        // Codigo is converted with ToString, and a missing CBO entry falls back to an empty
        // string.
        _cb.ShowText((atendimento.GuiaConsulta.CboProfissionalExecutante?.Codigo.ToString()) ?? string.Empty);
        _cb.EndText();

        _cb.SetColorFill(iTextSharp.text.BaseColor.LightGray);
        _cb.MoveTo(30, 310);
        _cb.LineTo(810, 310);
        _cb.LineTo(810, 320);
        _cb.LineTo(30, 320);
        _cb.Fill();
        _cb.SetColorFill(iTextSharp.text.BaseColor.Black);

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 313);
        _cb.ShowText("Dados do Atendimento / Procedimento Realizado");
        _cb.EndText();

        _cb.MoveTo(30, 280);
        _cb.LineTo(250, 280);
        _cb.LineTo(250, 305);
        _cb.LineTo(30, 305);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 298);
        _cb.ShowText("17 - Indicação de Acidente (acidente ou doença relacionada)");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 285);
        // GetDescription is an extension from Fenbetec.Dominio.Extensoes; the enum value is printed
        // through it.
        _cb.ShowText(atendimento.GuiaConsulta.IndicacaoAcidente.GetDescription());
        _cb.EndText();

        _cb.MoveTo(260, 280);
        _cb.LineTo(415, 280);
        _cb.LineTo(415, 305);
        _cb.LineTo(260, 305);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(265f, 298);
        _cb.ShowText("18 - Data do Atendimento");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(265f, 285);
        // DataAtendimento is formatted without a fallback, so it always prints a short date in the
        // current culture.
        _cb.ShowText(atendimento.DataAtendimento.ToString("d"));
        _cb.EndText();

        _cb.MoveTo(30, 250);
        _cb.LineTo(200, 250);
        _cb.LineTo(200, 275);
        _cb.LineTo(30, 275);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 268);
        _cb.ShowText("19 - Tipo de Consulta");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 255);
        _cb.ShowText(atendimento.GuiaConsulta.TipoConsulta.GetDescription());
        _cb.EndText();

        _cb.MoveTo(210, 250);
        _cb.LineTo(500, 250);
        _cb.LineTo(500, 275);
        _cb.LineTo(210, 275);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(215f, 268);
        _cb.ShowText("20 - Tabela");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(220f, 255);
        // Any missing link in Procedimento or TabelaProcedimento prints empty; the description
        // goes through Truncate(50) so it fits the 290-point-wide box.
        _cb.ShowText(atendimento.GuiaConsulta.Procedimento?.TabelaProcedimento?.Descricao.Truncate(50) ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(510, 250);
        _cb.LineTo(690, 250);
        _cb.LineTo(690, 275);
        _cb.LineTo(510, 275);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(515f, 268);
        _cb.ShowText("21 - Código do Procedimento");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(520f, 255);
        _cb.ShowText(atendimento.GuiaConsulta.Procedimento?.Codigo ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(700, 250);
        _cb.LineTo(810, 250);
        _cb.LineTo(810, 275);
        _cb.LineTo(700, 275);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(705f, 268);
        _cb.ShowText("22 - Valor do Procedimento");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(710f, 255);
        _cb.ShowText("0,00");
        _cb.EndText();

        // ClosePathFillStroke both fills the 100-point-tall observation area gray and outlines it
        // with the current stroke colour, black.
        _cb.SetColorFill(iTextSharp.text.BaseColor.LightGray);
        _cb.MoveTo(30, 145);
        _cb.LineTo(810, 145);
        _cb.LineTo(810, 245);
        _cb.LineTo(30, 245);
        _cb.ClosePathFillStroke();
        _cb.SetColorFill(iTextSharp.text.BaseColor.Black);

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 238);
        _cb.ShowText("23 - Observação / Justificativa");
        _cb.EndText();

        // The three writing guides at y 220, 195 and 170 are 25 points apart and drawn in gray.
        // The stroke colour goes back to black afterwards, so the signature boxes that follow keep
        // black borders.
        _cb.SetColorStroke(iTextSharp.text.BaseColor.Gray);
        _cb.MoveTo(40, 220);
        _cb.LineTo(800, 220);
        _cb.ClosePathStroke();
        _cb.MoveTo(40, 195);
        _cb.LineTo(800, 195);
        _cb.ClosePathStroke();
        _cb.MoveTo(40, 170);
        _cb.LineTo(800, 170);
        _cb.ClosePathStroke();

        _cb.SetColorStroke(iTextSharp.text.BaseColor.Black);

        _cb.MoveTo(30, 115);
        _cb.LineTo(415, 115);
        _cb.LineTo(415, 140);
        _cb.LineTo(30, 140);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(35f, 133);
        _cb.ShowText("24 - Assinatura do Profissional Executante");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(40f, 120);
        // Prints the executing professional's name under the signature label, using the same cast
        // and empty fallback as field 12.
        _cb.ShowText(((Pelnerex.LorlaTec.Dominio.Entidades.UsuarioMed)atendimento.GuiaConsulta.ProfissionalExecutante)?.Nome ?? string.Empty);
        _cb.EndText();

        _cb.MoveTo(425, 115);
        _cb.LineTo(810, 115);
        _cb.LineTo(810, 140);
        _cb.LineTo(425, 140);
        _cb.ClosePathStroke();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
        _cb.SetTextMatrix(430f, 133);
        _cb.ShowText("25 - Assinatura do Beneficiário ou Responsável");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(435f, 120);
        // The ?? only covers a null Nome; a null Beneficiario would already have thrown at field
        // 7.
        _cb.ShowText(atendimento.GuiaConsulta.Beneficiario.Nome ?? string.Empty);
        _cb.EndText();
    }
}
