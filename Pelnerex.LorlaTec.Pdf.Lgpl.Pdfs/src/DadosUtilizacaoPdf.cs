/*
 * Renders one expense category of a beneficiary's usage as a landscape A4 PDF and returns its
 * bytes. The title is built from the category description. GerarPdf creates the document, stream
 * and content, then calls the title header, the summary box, the column headings and the rows, in
 * that order. All of these draw through the shared static content and move the shared posY, so
 * they must run in that sequence on the same thread. Rows flow onto new pages, and each new page
 * repeats the title, logos and headings. Any exception returns what PdfUtil.GerarPdf builds from
 * it instead of the report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Pdf.Dominio;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs;

/// <summary>
/// Builds the usage report. The drawing state is static but held per thread, so concurrent calls
/// each work on their own document and stream.
/// </summary>
internal class DadosUtilizacaoPdf
{
    #region Atributos

    /// <summary>
    /// Baseline Y for the headings and rows. It starts at 520, SubCabecalho lowers it to 490 and
    /// CabecalhoConteudo raises it to 515 before the first row.
    /// </summary>
    [ThreadStatic]
    public static int posY;
    [ThreadStatic]
    public static Document _doc;
    [ThreadStatic]
    private static MemoryStream _output;
    [ThreadStatic]
    public static ColumnText _ct;
    [ThreadStatic]
    public static PdfContentByte _cb;

    public static IList<string> Mensagens;

    #endregion Atributos

    #region Métodos Públicos

    public static byte[] GerarPdf(Despesas despesas, Convenio convenio, out string titulo)
    {
        // Assigned before the try because the catch returns without setting it, and an out
        // parameter must be assigned on every path.
        titulo = string.Empty;
        try
        {
            _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.Open();
            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);
            _ct = new ColumnText(_cb);
            posY = 520;

            // A null description throws here, which sends execution to the catch.
            titulo = despesas.Descricao.ToUpper();

            // Any description containing this unaccented word is replaced entirely by the accented
            // form.
            if (titulo.Contains("INTERNACOES"))
                titulo = "INTERNAÇÕES";

            titulo = "DADOS DE UTILIZAÇÃO DE " + titulo + " DO BENEFICIÁRIO";
            _doc.AddTitle(titulo);
            _doc.AddAuthor("Dratarel Tecnologia");
            Cabecalho(convenio, titulo);
            SubCabecalho(despesas);
            CabecalhoConteudo();
            DadosUtilizacao(convenio, despesas, titulo);
            _doc.Close();

            return _output.ToArray();
        }
        catch (Exception e)
        {
            // Here titulo keeps whatever value it had reached before the failure.
            return PdfUtil.GerarPdf(e);
        }
    }

    #endregion Métodos Públicos

    #region Métodos Privados

    /// <summary>
    /// The title is centred across X 0–840 below a top edge of 580 with 20-point leading. When the
    /// folder parameter is set, the logos go at fixed absolute positions.
    /// </summary>
    private static void Cabecalho(Convenio convenio, string titulo)
    {
        _ct.SetSimpleColumn(
            new Phrase(
                new Chunk(
                    titulo,
                    FontFactory.GetFont("Helvetica-Bold", 12, Font.NORMAL))),
            0, 580, 840, 0, 20, Element.ALIGN_CENTER);

        _ct.Go();

        var path = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
        if (!string.IsNullOrWhiteSpace(path))
        {
            var logomarca = Image.GetInstance(path + "/daldaren" + convenio.NomeLogo + ".png");
            logomarca.ScalePercent(40f);
            logomarca.SetAbsolutePosition(10, 550);
            _doc.Add(logomarca);
            _ct.Go();

            var logoANS = Image.GetInstance(path + "/ans" + convenio.NomeLogo + ".png");
            logoANS.ScalePercent(50f);
            logoANS.SetAbsolutePosition(750, 570);
            _doc.Add(logoANS);
            _ct.Go();
        }
    }

    /// <summary>
    /// The summary box spans Y 513–543, with labels at 528 and values at 518. Only posY moves, down
    /// 30, so the headings land at 490.
    /// </summary>
    private static void SubCabecalho(Despesas despesas)
    {
        _cb.Rectangle(10, 513, 820, 30);
        _cb.Stroke();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
        _cb.SetTextMatrix(320, 528);
        _cb.ShowText("Quantidade Total");
        _cb.SetTextMatrix(410, 528);
        _cb.ShowText("Valor Global das Despesas");

        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
        _cb.SetTextMatrix(350, 518);
        _cb.ShowText(despesas.Quantidade);

        _cb.SetTextMatrix(440, 518);
        _cb.ShowText(despesas.ValorTotalPago.ToString());
        _cb.EndText();

        posY -= 30;
    }

    /// <summary>
    /// The heading X positions match the row text in DadosUtilizacao. Adding 25 afterwards offsets
    /// the 25 subtracted from each row's text, so the first row's text sits 20 points below the
    /// headings.
    /// </summary>
    private static void CabecalhoConteudo()
    {
        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);

        _cb.SetTextMatrix(15, posY);
        _cb.ShowText("Código");

        _cb.SetTextMatrix(55, posY);
        _cb.ShowText("Período");

        _cb.SetTextMatrix(140, posY);
        _cb.ShowText("Descrição");

        _cb.SetTextMatrix(420, posY);
        _cb.ShowText("Quant.");

        _cb.SetTextMatrix(450, posY);
        _cb.ShowText("Prestador");

        _cb.SetTextMatrix(645, posY);
        _cb.ShowText("Ocupação");

        _cb.SetTextMatrix(770, posY);
        _cb.ShowText("CPF/CNPJ");

        _cb.EndText();

        posY += 25;
    }

    /// <summary>
    /// The first page's frame spans X 10–830 and Y 18–503. count starts at -1, so the first item
    /// counts 0, and the break happens on the 24th item. That gives 23 rows on the first page, the
    /// last with text at Y 30.
    /// </summary>
    private static void DadosUtilizacao(Convenio convenio, Despesas despesas, string titulo)
    {
        var count = -1;
        _cb.Rectangle(10, 18, 820, 485);
        _cb.Stroke();

        foreach (var item in despesas.Procedimentos)
        {
            count++;
            // On a new page count ends at -2, the headings sit at 525 and the first row's text at
            // 505. That lets 25 items fit before count passes 22 again, and the last one's text is
            // at 25, above the frame bottom at 18.
            if (count > 22)
            {
                count = 0;
                posY = 525;
                _doc.NewPage();
                Cabecalho(convenio, titulo);
                CabecalhoConteudo();

                _cb.Rectangle(10, 18, 820, 520);
                _cb.Stroke();
                count -= 2;
            }

            posY -= 20;
            _cb.BeginText();

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);

            // Grey affects the underlines drawn after the text. Black is restored at the end of
            // the row, so later page frames stay black.
            _cb.SetColorStroke(BaseColor.Gray);

            _cb.SetTextMatrix(15, posY - 25);
            _cb.ShowText(item.Codigo.Truncate(9));

            // The period shows the start value alone, or the start and end joined by " a " when an
            // end value is present.
            var periodo = item.DataInicio;

            if (item.DataFim != null)
                periodo += " a " + item.DataFim;

            _cb.SetTextMatrix(55, posY - 25);
            _cb.ShowText(periodo.Truncate(23));

            _cb.SetTextMatrix(140, posY - 25);
            _cb.ShowText(item.Descricao.Truncate(64));

            _cb.SetTextMatrix(420, posY - 25);
            _cb.ShowText(item.Quantidade.Truncate(7));

            _cb.SetTextMatrix(450, posY - 25);
            _cb.ShowText(item.NomePrestadorCompleto.Truncate(44));

            _cb.SetTextMatrix(645, posY - 25);
            _cb.ShowText(item.Ocupacao.Truncate(27));

            _cb.SetTextMatrix(770, posY - 25);
            _cb.ShowText(item.Documento.Truncate(15));

            _cb.EndText();

            // Each underline spans its column, 3 points below that row's text baseline.
            _cb.MoveTo(15, posY - 28);
            _cb.LineTo(48, posY - 28);
            _cb.ClosePathStroke();

            _cb.MoveTo(55, posY - 28);
            _cb.LineTo(135, posY - 28);
            _cb.ClosePathStroke();

            _cb.MoveTo(140, posY - 28);
            _cb.LineTo(415, posY - 28);
            _cb.ClosePathStroke();

            _cb.MoveTo(420, posY - 28);
            _cb.LineTo(445, posY - 28);
            _cb.ClosePathStroke();

            _cb.MoveTo(450, posY - 28);
            _cb.LineTo(640, posY - 28);
            _cb.ClosePathStroke();

            _cb.MoveTo(645, posY - 28);
            _cb.LineTo(765, posY - 28);
            _cb.ClosePathStroke();

            _cb.MoveTo(770, posY - 28);
            _cb.LineTo(825, posY - 28);
            _cb.ClosePathStroke();

            _cb.SetColorStroke(BaseColor.Black);
        }
    }

    #endregion Métodos Privados
}
