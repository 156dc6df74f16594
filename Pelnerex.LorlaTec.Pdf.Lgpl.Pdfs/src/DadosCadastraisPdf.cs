/*
 * Builds a landscape A4 PDF of a beneficiary's registration data and returns its bytes. Each
 * instance owns one document, writer, memory stream and direct content, all opened in the
 * constructor, and GerarPdf closes the document, so one instance yields one PDF. GerarPdf draws
 * the registration page first. If there are partial temporary coverages, it adds a page for them.
 * It then appends the pages of an annex file and closes. Layout runs on two shared fields: the
 * bottom Y of the current row, which NovaLinha and the table methods move, and the right edge of
 * the last box, which NovoCampo reads to place the next box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using Font = iTextSharp.text.Font;
using PdfReader = iTextSharp.text.pdf.PdfReader;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs;

internal class DadosCadastraisPdf
{
    #region Construtor

    public DadosCadastraisPdf()
    {
        // Rotated A4 gives a landscape page of about 842 by 595 points. Everything below is drawn
        // at absolute coordinates through the direct content, with the origin at bottom-left, so
        // these margins do not shift any of it.
        _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
        _output = new MemoryStream();
        _writer = PdfWriter.GetInstance(_doc, _output);
        _doc.AddTitle("Dados Cadastrais do Beneficiário");
        _doc.AddAuthor("Pelnerex Tecnologia");
        // Opening the document starts the first page, so the drawing methods can write to the
        // direct content straight away.
        _doc.Open();
        _cb = _writer.DirectContent;
        _cb.SetLineWidth(0.5f);
        _ct = new ColumnText(_cb);
        Mensagens = new List<Retorno>();
    }

    #endregion Construtor

    #region Atributos

    /// <summary>
    /// Collects the message and inner-exception text of a failure caught in GerarPdf.
    /// </summary>
    private List<Retorno> Mensagens { get; set; }
    private const int PosYMax = 530;
    private const int AlturaTabela = 20;
    private const int MargemTabela = 7;
    /// <summary>
    /// Gap between rows: NovaLinha moves down by this plus two box heights, which leaves room for a
    /// box and the title line above it.
    /// </summary>
    private const int Divisor = 3;
    /// <summary>
    /// Left X of the first box on a row and the inset of each value inside its box. Coberturas also
    /// uses it as the cap on drawn rows.
    /// </summary>
    private const int MarginPagina = 10;

    /// <summary>
    /// Right edge of the last box drawn on the current row. 0 means the row is empty, so the next
    /// box starts at the left margin.
    /// </summary>
    private int _posXFimObjectoAnterior;
    /// <summary>
    /// Bottom Y of the current row. 0 means no row has been started on this page, and NovaLinha
    /// then jumps to 490.
    /// </summary>
    private int _posYInicioAtual;

    private readonly Document _doc;
    private readonly MemoryStream _output;
    private readonly PdfContentByte _cb;
    private readonly ColumnText _ct;
    private readonly PdfWriter _writer;

    #endregion Atributos

    #region Métodos Públicos

    /// <summary>
    /// Returns true with the finished PDF. On failure it returns false with the bytes written so
    /// far and adds the error text to Mensagens. The order matters: the annex must follow the
    /// generated pages, and Close must run before the stream holds a complete file.
    /// </summary>
    public bool GerarPdf(BeneficiarioUtilizacao beneficiarioUtilizacao, Convenio convenio, out byte[] pdfByteArray)
    {
        try
        {
            ReportDadosCadastrais(beneficiarioUtilizacao, convenio);
            CoberturasParciaisTemporarias(beneficiarioUtilizacao?.CoberturasParciaisTemporarias, convenio);
            AddAnexo();
            _doc.Close();
            pdfByteArray = _output.ToArray();
            return true;
        }
        catch (System.Exception exc)
        {
            // The document is still open on this path, so these bytes are only what the writer had
            // emitted before the exception.
            pdfByteArray = _output.ToArray();
            Mensagens.Add(exc.Message + " - " + exc.InnerException?.ToString());
            return false;
        }
    }

    #endregion Métodos Públicos

    #region Métodos Privados

    /// <summary>
    /// Appends the pages of AnexoDadosCadastrais.pdf from the configured folder. When the folder
    /// parameter is blank, nothing is appended.
    /// </summary>
    private void AddAnexo()
    {
        var path = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
        if (!string.IsNullOrWhiteSpace(path))
        {
            // leitura do arquivo binário:
            var reader = new PdfReader(path + "/AnexoDadosCadastrais.pdf");
            for (var i = 1; i < reader.NumberOfPages + 1; i++)
            {
                // The size must be set before NewPage because iText applies it to the next page it
                // starts. Every imported page gets the size of the annex's first page.
                _doc.SetPageSize(reader.GetPageSizeWithRotation(1));
                _doc.NewPage();
                var page = _writer.GetImportedPage(reader, i);
                // The identity matrix places the imported page at the origin, unscaled and
                // unrotated.
                _cb.AddTemplate(page, 1.0f, 0, 0, 1.0f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Rows land at Y 490, 447, 404 and 361 for fields 1 to 15. Y 318 then becomes the top row of
    /// the waiting-period table, and the remaining fields continue below that table's bottom edge.
    /// </summary>
    private void ReportDadosCadastrais(BeneficiarioUtilizacao utilizacao, Convenio convenio)
    {
        ImprimiCabecalho(convenio, "DADOS CADASTRAIS DO BENEFICIÁRIO");

        NovaLinha();

        // On this row the boxes span X 10–310, 317–467, 474–624 and 631–831, each starting 7
        // points after the previous one.
        NovoCampo(300, "1 - Nome Beneficiário", utilizacao.NomeBeneficiario ?? "");
        NovoCampo(150, "2 - Data de Nascimento", utilizacao.DataNascimento ?? "");
        NovoCampo(150, "3 - Cartão Nacional de Saúde", utilizacao.CartaoCns ?? "");
        NovoCampo(200, "4 - Número Cartão Convênio", utilizacao.NumeroCartao ?? "");

        NovaLinha();

        NovoCampo(150, "5 - Registro Operadora ANS", convenio.RegistroAns ?? "");
        NovoCampo(300, "6 - Nome Operadora", convenio.NomeCompleto ?? "");
        NovoCampo(150, "7 - Nome Administradora", utilizacao.NomeOrigem ?? "");
        NovoCampo(200, "8 - Nome Contratante", utilizacao.NomeContratanteCompleto.Truncate(33) ?? "");

        NovaLinha();

        NovoCampo(200, "9 - Número Produto", utilizacao.CodigoProdutoAns ?? "");
        NovoCampo(407, "10 - Nome Produto", utilizacao.NomeComercialProduto ?? "");
        NovoCampo(200, "11 - Número do Contrato", utilizacao.NumeroContrato ?? "");

        NovaLinha();

        NovoCampo(250, "12 - Tipo de Contratação", utilizacao.TipoContratacao ?? "");
        NovoCampo(250, "13 - Regulamentação do Plano", utilizacao.RegulamentacaoPlano ?? "");
        NovoCampo(150, "14 - Data Contratação", utilizacao.DataContratacaoPlano ?? "");
        NovoCampo(150, "15 - Início Cobertura", utilizacao.DataInicioCobertura ?? "");

        NovaLinha();

        Coberturas(utilizacao.Carencias);

        // The note sits 10 points below the table's bottom. With three waiting periods the table
        // bottom is 260, so the note baseline is 250 and the next rows fall at 207, 164 and 121.
        _posYInicioAtual = _posYInicioAtual - 10;
        
        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
        _cb.SetTextMatrix(10, _posYInicioAtual);
        _cb.ShowText("Para mais informações sobre as carências, favor consultar as cláusulas contratuais ou o Serviço de Atendimento ao Cliente (SAC) da Operadora para ter ciência de todos os prazos previstos.");
        _cb.EndText();

        NovaLinha();

        NovoCampo(150, "17 - Data Término CPT", utilizacao.DataTerminoCpt ?? "");
        NovoCampo(300, "18 - Segmentação Assistencial", utilizacao.Segmentacao ?? "");
        NovoCampo(120, "19 - Acomodação", utilizacao.Acomodacao ?? "");
        NovoCampo(230, "20 - Área de Abrangência Geográfica", utilizacao.Abrangencia ?? "");

        NovaLinha();

        NovoCampo(407, "21 - Dados SAC", convenio.ContatoSac ?? "");
        NovoCampo(407, "22 - Contato ANS", convenio.ContatoAns ?? "");

        NovaLinha();

        NovoCampo(820, "Compartilhamento da gestão de riscos:", utilizacao.CompartilhamentoRisco?.TextoCompartilhamentoGestaoRiscos ?? string.Empty);
    }

    /// <summary>
    /// The logos are drawn only when the folder parameter is set, and each file name joins a fixed
    /// prefix with convenio.NomeLogo.
    /// </summary>
    private void ImprimiCabecalho(Convenio convenio, string titulo)
    {
        var path = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");

        if (!string.IsNullOrWhiteSpace(path))
        {
            var logomarca = Image.GetInstance(path + "/daldaren" + convenio.NomeLogo + ".png");
            logomarca.ScalePercent(40f);
            logomarca.SetAbsolutePosition(10, 550);
            _doc.Add(logomarca);

            var logoANS = Image.GetInstance(path + "/ans" + convenio.NomeLogo + ".png");
            logoANS.ScalePercent(50f);
            logoANS.SetAbsolutePosition(750, 570);
            _doc.Add(logoANS);
        }

        // Centres the title across X 0–840 in a column bounded by Y 0 and 580, with 30-point
        // leading.
        _ct.SetSimpleColumn(
            new Phrase(
                new Chunk(
                    titulo,
                    FontFactory.GetFont("Helvetica-Bold", 12, Font.NORMAL))),
            0, 580, 840, 0, 30, Element.ALIGN_CENTER);
        _ct.Go();
    }

    /// <summary>
    /// Draws a bordered box of the given width and the fixed 20-point height. The title goes just
    /// above the box in bold 8, and the value sits near its bottom in regular 9. For example, after
    /// a 300-wide box starting at X 10, the next box starts at 317.
    /// </summary>
    private void NovoCampo(int tamanho, string titulo, string valor)
    {
        var posXInicioAtual = _posXFimObjectoAnterior == 0
                ? MarginPagina
                : _posXFimObjectoAnterior + MargemTabela;

        _cb.Rectangle(posXInicioAtual, _posYInicioAtual, tamanho, AlturaTabela);
        _cb.Stroke();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
        // Y + 23 puts the title baseline 3 points above the box top, since the box is 20 tall.
        _cb.SetTextMatrix(posXInicioAtual, _posYInicioAtual + 23);
        _cb.ShowText(titulo);

        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
        _cb.SetTextMatrix(posXInicioAtual + MarginPagina, _posYInicioAtual + 6);
        _cb.ShowText(valor);
        _cb.EndText();

        // Storing the right edge lets the next call on this row start after a 7-point gap.
        _posXFimObjectoAnterior = posXInicioAtual + tamanho;
    }

    /// <summary>
    /// The first call on a page gives 490. Each later call steps down 43 points (3 + 20 + 20), so
    /// rows fall at 490, 447, 404 and so on, and the X position is cleared for the new row.
    /// </summary>
    private void NovaLinha()
    {
        _posYInicioAtual = _posYInicioAtual == 0
            ? 490
            : _posYInicioAtual - Divisor - AlturaTabela - AlturaTabela;

        _posXFimObjectoAnterior = 0;
    }

    /// <summary>
    /// Draws field 16 as one bordered table: 18 points for the heading line plus 20 per item. With
    /// 3 items from a row at 318, the box runs from 260 to 338, the headings sit at 328 and the
    /// items at 307, 287 and 267.
    /// </summary>
    private void Coberturas(IReadOnlyCollection<Carencias> carencias)
    {
        // A null list throws here, and GerarPdf catches the exception and reports failure.
        var carenciasTotal = carencias.Count;
        // MarginPagina (10) doubles as the row cap, so items after the tenth are not drawn and the
        // table is at most 218 points tall.
        if (carenciasTotal > MarginPagina)
            carenciasTotal = MarginPagina;

        var alturaTotalTabela = AlturaTabela * carenciasTotal + 18;

        // Adding one box height back aligns the table's top with where the current row's box top
        // would be. In the example, 260 + 78 = 318 + 20 = 338.
        _posYInicioAtual = _posYInicioAtual - alturaTotalTabela + AlturaTabela;
        _cb.Rectangle(10, _posYInicioAtual, 820, alturaTotalTabela);
        _cb.Stroke();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
        _cb.SetTextMatrix(10, _posYInicioAtual + alturaTotalTabela + 4);
        _cb.ShowText("16 - Carências Contratuais ");
        _cb.EndText();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);

        var posYInicioAtualTabela = _posYInicioAtual + alturaTotalTabela - 10;

        _cb.SetTextMatrix(25, posYInicioAtualTabela);
        _cb.ShowText("Descrição");

        _cb.SetTextMatrix(535, posYInicioAtualTabela);
        _cb.ShowText("Data de Liberação");

        _cb.SetTextMatrix(685, posYInicioAtualTabela);
        _cb.ShowText("Situação");

        _cb.EndText();

        var deslocamentoY = 0;
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);

        var count = 0;
        foreach (var carencia in carencias)
        {
            count += 1;

            // Returning here skips the final X reset, but the next NovaLinha clears it anyway.
            if (count > carenciasTotal)
                return;

            deslocamentoY += AlturaTabela;

            _cb.BeginText();
            _cb.SetTextMatrix(25, posYInicioAtualTabela - deslocamentoY - 1);
            _cb.ShowText(carencia.DescricaoCarencia ?? "");

            _cb.SetTextMatrix(535, posYInicioAtualTabela - deslocamentoY - 1);
            _cb.ShowText(carencia.DataFimCarencia ?? "");

            _cb.SetTextMatrix(685, posYInicioAtualTabela - deslocamentoY - 1);
            _cb.ShowText(carencia.SituacaoCarencia ?? "");

            // Grey applies only to this row's underlines, and black is restored before the next
            // row and the later boxes.
            _cb.SetColorStroke(BaseColor.Gray);
            _cb.EndText();
            _cb.MoveTo(20, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.LineTo(500, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.ClosePathStroke();

            _cb.MoveTo(530, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.LineTo(650, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.ClosePathStroke();

            _cb.MoveTo(680, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.LineTo(825, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.ClosePathStroke();

            _cb.SetColorStroke(BaseColor.Black);
        }

        _posXFimObjectoAnterior = 0;
    }

    #region Coberturas Parciais Temporarias

    /// <summary>
    /// Adds a page only when there is at least one entry. Unlike Coberturas, the number of rows is
    /// not capped.
    /// </summary>
    private void CoberturasParciaisTemporarias(IReadOnlyCollection<CoberturaParcialTemporaria> coberturasParciais, Convenio convenio)
    {
        if (coberturasParciais == null || !coberturasParciais.Any())
            return;

        _doc.NewPage();

        _posXFimObjectoAnterior = 0;
        // Clearing both positions makes the following NovaLinha start again at 490 on the new
        // page.
        _posYInicioAtual = default;

        ImprimiCabecalho(convenio, "Coberturas Parciais Temporárias");
        NovaLinha();

        var coberturasParciaisTotal = coberturasParciais.Count;
        // For example, 2 entries give a 58-point box from 452 to 510, with headings at 500 and
        // entries at 479 and 459.
        var alturaTotalTabela = AlturaTabela * coberturasParciaisTotal + 18;

        _posYInicioAtual = _posYInicioAtual - alturaTotalTabela + AlturaTabela;
        _cb.Rectangle(10, _posYInicioAtual, 820, alturaTotalTabela);
        _cb.Stroke();

        _cb.BeginText();
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);

        var posYInicioAtualTabela = _posYInicioAtual + alturaTotalTabela - 10;

        _cb.SetTextMatrix(25, posYInicioAtualTabela);
        _cb.ShowText("CID");

        _cb.SetTextMatrix(175, posYInicioAtualTabela);
        _cb.ShowText("Descricao");

        _cb.SetTextMatrix(685, posYInicioAtualTabela);
        _cb.ShowText("Data Término");

        _cb.EndText();

        var deslocamentoY = 0;
        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);

        var count = 0;
        foreach (var carencia in coberturasParciais)
        {
            count += 1;

            if (count > coberturasParciaisTotal)
                return;

            deslocamentoY += AlturaTabela;

            _cb.BeginText();
            _cb.SetTextMatrix(25, posYInicioAtualTabela - deslocamentoY - 1);
            _cb.ShowText(carencia.Cid ?? "");

            _cb.SetTextMatrix(175, posYInicioAtualTabela - deslocamentoY - 1);
            _cb.ShowText(carencia.Descricao ?? "");

            _cb.SetTextMatrix(685, posYInicioAtualTabela - deslocamentoY - 1);
            _cb.ShowText(carencia.DataTermino ?? "");

            _cb.SetColorStroke(BaseColor.Gray);
            _cb.EndText();
            _cb.MoveTo(20, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.LineTo(500, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.ClosePathStroke();

            _cb.MoveTo(170, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.LineTo(650, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.ClosePathStroke();

            _cb.MoveTo(680, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.LineTo(825, posYInicioAtualTabela - deslocamentoY - 3);
            _cb.ClosePathStroke();

            _cb.SetColorStroke(BaseColor.Black);
        }
        _posXFimObjectoAnterior = 0;
    }

    #endregion Coberturas Parciais Temporarias

    #endregion Métodos Privados
}
