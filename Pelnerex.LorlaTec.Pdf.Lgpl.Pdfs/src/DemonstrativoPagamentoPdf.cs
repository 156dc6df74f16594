/*
 * Draws a landscape A4 payment statement as an in-memory PDF with iTextSharp, placing every box,
 * rule and text at absolute page coordinates on one direct-content layer. GerarPdf calls Report
 * once per page until every grouped summary row has been shown, then closes the document and
 * returns the stream's bytes. Report builds the form top to bottom through NovaLinha, NovoHeader,
 * NovoCampo and the section drawers. These share two cursors: _posYInicioAtual, the Y of the
 * current row, which steps downward as sections are added, and _posXFimObjectoAnterior, the right
 * edge of the last field, reset to 0 when a row begins. _skip is the third shared value: the
 * number of summary rows already drawn, advanced by DadosResumo and read by GerarPdf's loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301;
using Pelnerex.Ans.Tiss.Dominio.ObjetosValor;
using iTextSharp.text;
using iTextSharp.text.pdf;
using static Fenbetec.Dominio.Extensoes.EnumTools;
using static Fenbetec.Dominio.Servicos.ServicoParametro;
using static Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301.Util;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// The constructor opens the document and GerarPdf closes it, and _skip is never reset, so each
    /// instance renders one PDF.
    /// </summary>
    internal class DemonstrativoPagamentoPdf
    {
        /// <summary>
        /// Y the cursor is reset to when the closing entries sections move to a new page;
        /// NovoHeader then drops it 10 points, so the first bar sits at 520.
        /// </summary>
        private const int PosYMax = 530;
        /// <summary>
        /// Height of each field box; one field row plus the gap above it takes 21 points
        /// (AlturaTabela + Divisor), the step NovaLinha and NovoHeader use.
        /// </summary>
        private const int AlturaTabela = 18;
        /// <summary>
        /// Gap between neighbouring field boxes in a row; also how far column titles sit below the
        /// top of the custom table boxes.
        /// </summary>
        private const int MargemTabela = 5;
        private const int AlturaHeader = 7;
        /// <summary>
        /// Vertical gap between stacked items, and the drop from each text baseline to the ruled
        /// line under it.
        /// </summary>
        private const int Divisor = 3;
        /// <summary>
        /// Left X of every row and box; the same value is also the 10-point step between table rows
        /// and the PadLeft width for amounts.
        /// </summary>
        private const int MarginPagina = 10;

        /// <summary>
        /// Right edge of the last field drawn in the current row; 0 tells NovoCampo to start at the
        /// left margin.
        /// </summary>
        private int _posXFimObjectoAnterior;
        /// <summary>
        /// Bottom Y of the current row; 0 means no row has been placed yet on this page, which
        /// NovaLinha turns into the top row at 512.
        /// </summary>
        private int _posYInicioAtual;
        private readonly Document _doc;
        /// <summary>
        /// Holds the PDF bytes; GerarPdf reads it on both success and failure.
        /// </summary>
        private readonly MemoryStream _output;
        private readonly PdfContentByte _cb;
        /// <summary>
        /// Number of grouped summary rows already drawn, in steps of 8 per page.
        /// </summary>
        private int _skip;


        public DemonstrativoPagamentoPdf()
        {
            // Page coordinates start at the bottom-left corner; the drawing below uses X up to 830
            // and Y up to about 595.
            _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Demonstrativo de Pagamento");
            _doc.AddAuthor("Pelnerex Tecnologia");
            // The document is opened once here, so drawing can start as soon as the instance
            // exists; GerarPdf is where it is closed.
            _doc.Open();
            _cb = writer.DirectContent;
            // Half-point stroke width for the boxes and rules that follow.
            _cb.SetLineWidth(0.5f);
        }

        /// <summary>
        /// Returns true with the finished PDF's bytes, or false when any step throws; pdfByteArray
        /// then still gets whatever the stream holds, read without closing the document. A null or
        /// empty array, or a first statement without payments, ends in the false branch.
        /// </summary>
        public bool GerarPdf(ContratadoConvenio contratadoConvenio,
            ctm_demonstrativoPagamento[] demonstrativoPagamento, out byte[] pdfByteArray)
        {
            try
            {
                do
                {
                    // Only the first statement is rendered; every pass repeats the full header and
                    // totals (on a second page when the debit/credit entries do not fit) and only
                    // the summary slice changes.
                    Report(contratadoConvenio, demonstrativoPagamento?[0]);
                    // Pagination depends on DadosResumo advancing _skip by 8 per page; with 20
                    // grouped summary rows, pages start at 0, 8 and 16, and the loop stops once _skip
                    // reaches 24. The count is taken on grouped rows, as DadosResumo pages them.
                    if (_skip <= demonstrativoPagamento?[0].pagamentos[0].dadosResumo.GroupBy(x => new { x.dataProtocolo, x.numeroProtocolo, x.numeroLote }).Count() - 1)
                    {
                        // Zero makes NovaLinha start the next pass at the top row (512) instead of
                        // stepping down from where this page ended.
                        _posYInicioAtual = 0;
                        _doc.NewPage();
                    }
                } while (_skip <= demonstrativoPagamento?[0].pagamentos[0].dadosResumo.GroupBy(x => new { x.dataProtocolo, x.numeroProtocolo, x.numeroLote }).Count() - 1);

                // Close finishes the PDF; MemoryStream.ToArray still returns the bytes after the
                // stream has been closed.
                _doc.Close();
                pdfByteArray = _output.ToArray();
            }
            catch (Exception)
            {
                pdfByteArray = _output.ToArray();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws one full page of the form from the first payment of a statement and consumes the
        /// next slice of up to eight summary rows. NovoCampo calls after each header share the row
        /// NovoHeader prepared, while the custom section drawers adjust that row position before
        /// drawing their own boxes.
        /// </summary>
        private void Report(ContratadoConvenio contratadoConvenio,
            ctm_demonstrativoPagamento demonstrativoRetornoWs)
        {
            // Logos are optional: with a blank ApiMapPath parameter none are drawn, and with a
            // path set, a missing image file throws and GerarPdf returns false.
            var apiMapPath = ParametrosAtuais.RetornaValor("ApiMapPath");

            if (!string.IsNullOrWhiteSpace(apiMapPath))
            {
                // Each file name joins a fixed prefix with the agreement's NomeLogo, so each
                // convenio supplies its own pair of images.
                var daldarenLogo = Image.GetInstance($@"{apiMapPath}/daldaren{contratadoConvenio.Convenio.NomeLogo}.png");
                daldarenLogo.ScalePercent(40);
                daldarenLogo.SetAbsolutePosition(10, 550);
                _doc.Add(daldarenLogo);

                var ansLogo = Image.GetInstance($@"{apiMapPath}/ans{contratadoConvenio.Convenio.NomeLogo}.png");
                ansLogo.ScalePercent(50);
                ansLogo.SetAbsolutePosition(750, 570);
                _doc.Add(ansLogo);
            }

            // The statement number and the title go straight onto the page above the first field
            // row at 512.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(650, 550);
            _cb.ShowText("2- Nº");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(675, 548);
            _cb.ShowText(demonstrativoRetornoWs.cabecalhoDemonstrativo.numeroDemonstrativo ?? "");

            _cb.SetTextMatrix(315, 565);
            _cb.ShowText("DEMONSTRATIVO DE PAGAMENTO");

            _cb.EndText();

            // First field row: widths 150, 350, 180 and 125 plus three 5-point gaps span X 10 to
            // 830, the same 820-point width as the header bars.
            NovaLinha();
            NovoCampo(150, "1 - Registro ANS", demonstrativoRetornoWs.cabecalhoDemonstrativo.registroANS ?? "");
            NovoCampo(350, "3 - Nome da Operadora", demonstrativoRetornoWs.cabecalhoDemonstrativo.nomeOperadora ?? "");
            NovoCampo(180, "4 - CNPJ Operadora", demonstrativoRetornoWs.cabecalhoDemonstrativo.numeroCNPJ ?? "");
            NovoCampo(125, "5 - Data de Emissão", demonstrativoRetornoWs.cabecalhoDemonstrativo.dataEmissao.ToString("dd/MM/yyyy"));

            NovoHeader("Dados do Prestador");
            // 150 + 535 + 125 plus two gaps also ends at X 830.
            NovoCampo(150, "6 - Código na Operadora", contratadoConvenio.CodigoNaOperadora);
            NovoCampo(535, "7 - Nome do Contratado", demonstrativoRetornoWs.dadosContratado.dadosPrestador.nomeContratado ?? "");
            NovoCampo(125, "8 - Código CNES", demonstrativoRetornoWs.dadosContratado.CNES ?? "");

            // Only the first payment of the statement is printed; every later section reads from
            // this one.
            var dadosPagamento = demonstrativoRetornoWs.pagamentos.FirstOrDefault();
            NovoHeader("Dados do Pagamento");
            NovoCampo(150, "9 - Data do Pagamento", dadosPagamento?.dadosPagamento.dataPagamento.ToString("dd/MM/yyyy"));

            // The TISS payment-form code is converted to an int, cast to the local FormaPagamento
            // enum and shown through its description.
            var formaPagamento = ((FormaPagamento)EnumFormaPagamentoToInt(dadosPagamento.dadosPagamento
                .formaPagamento)).GetDescription();
            NovoCampo(170, "10 - Forma de Pagamento", formaPagamento);
            NovoCampo(150, "11 - Banco", dadosPagamento.dadosPagamento.banco ?? "");
            NovoCampo(150, "12 - Agência", dadosPagamento.dadosPagamento.agencia ?? "");
            NovoCampo(180, "13 - Conta", dadosPagamento.dadosPagamento.nrContaCheque ?? "");

            NovoHeader("Dados do Resumo");
            // DadosResumo replaces the field row NovoHeader prepared with its own 91-point table
            // and takes the next eight grouped rows.
            DadosResumo(dadosPagamento.dadosResumo);

            NovoHeader("Valores Brutos por Data de Pagamento");
            // Widths 201, 201, 201 and 202 with three gaps give boxes at X 10–211, 216–417,
            // 422–623 and 628–830; the extra point on the last box makes the row end at 830.
            NovoCampo(201, "21 - Valor Total Informado por Data de Pagamento (R$) (soma do campo 17)", string.Empty);
            NovoCampo(201, "22 - Valor Total Processado por Data de Pagamento (R$) (soma do campo 18)", "");
            NovoCampo(201, "23 - Valor Total Liberado por Data de Pagamento (R$) (soma do campo 19)", "");
            NovoCampo(202, "24 - Valor Total Glosa por Data de Pagamento (R$) (soma do campo 20)", "");

            NovoHeader("Demais Débitos / Créditos por Data de Pagamento");
            DebitosCreditosDataPagamento();

            NovoHeader("Valores Líquidos por Data de Pagamento");
            NovoCampo(201, "29 - Valor Total de Demais Débitos por Data de Pagamento (R$)", "");
            NovoCampo(201, "30 - Valor Total de Demais Créditos por Data de Pagamento (R$)", "");
            NovoCampo(201, "31 - Valor Final a Receber por Data de Pagamento (R$) (23-29+30)", "");

            NovoHeader("Valores Totais do Demonstrativo - Bruto");
            // The "N" format uses the current culture's group and decimal separators.
            NovoCampo(201, "32 - Valor Total Informado (R$) (somatório do campo 21)", dadosPagamento.totaisBrutosPorData.totalInformadoPorData.ToString("N"));
            NovoCampo(201, "33 - Valor Total Processado (R$) (somatório do campo 22)", dadosPagamento.totaisBrutosPorData.totalProcessadoPorData.ToString("N"));
            NovoCampo(201, "34 - Valor Total Liberado (R$) (somatório do campo 23)", dadosPagamento.totaisBrutosPorData.totaLiberadoPorData.ToString("N"));
            NovoCampo(202, "35 - Valor Total Glosa (R$) (somatório do campo 24)", dadosPagamento.totaisBrutosPorData.totalGlosaPorData.ToString("N"));

            // The entries box grows 10 points per entry; when it, its header and the two sections
            // after it (88 points besides the box) would run below the page bottom, they go on a
            // new page.
            if (_posYInicioAtual - 88 - (11 + MarginPagina * (dadosPagamento.debitosCreditosPorData?.Length ?? 0)) < 0)
            {
                _posYInicioAtual = PosYMax;
                _doc.NewPage();
            }

            NovoHeader("Demais Débitos / Créditos do Demonstrativo");
            DebitosCreditosDemonstrativo(dadosPagamento.debitosCreditosPorData);

            NovoHeader("Valores Totais do Demonstrativo - Líquido");
            NovoCampo(201, "40 - Valor Total de Demais Débitos (R$)", dadosPagamento.totaisLiquidosPorData.totalDebitosPorData.ToString("N"));
            NovoCampo(201, "41 - Valor Total de Demais Créditos (R$)", dadosPagamento.totaisLiquidosPorData.totalCreditosPorData.ToString("N"));
            NovoCampo(201, "42 - Valor Final a Receber (R$) (34-40+41)", dadosPagamento.totaisLiquidosPorData.liquidoPorData.ToString("N"));

            // The observation box closes the page below the net totals row.
            Observacoes();
        }

        /// <summary>
        /// Draws one labelled box of width tamanho at the current row and moves the X cursor to its
        /// right edge, so successive calls fill a row left to right with 5-point gaps. Y is not
        /// changed, so a row needs NovaLinha or NovoHeader first. Example: after a 150-wide field
        /// at X 10, the next one starts at 165.
        /// </summary>
        private void NovoCampo(int tamanho, string titulo, string valor)
        {
            var posX = _posXFimObjectoAnterior == 0 ? MarginPagina : _posXFimObjectoAnterior + MargemTabela;

            _cb.Rectangle(posX, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            // The title sits near the top of the 18-point box in 5-point bold, and the value sits
            // near its bottom in 7-point regular.
            _cb.SetTextMatrix(posX + 3, _posYInicioAtual + 13);
            _cb.ShowText(titulo);

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(posX + 10, _posYInicioAtual + 3);
            _cb.ShowText(valor);
            _cb.EndText();

            _posXFimObjectoAnterior = posX + tamanho;
        }

        /// <summary>
        /// Starts a field row at 512 when no row exists yet, otherwise 21 points below the current
        /// one; for example, 512 becomes 491.
        /// </summary>
        private void NovaLinha()
        {
            _posYInicioAtual = _posYInicioAtual == 0 ? 512 : _posYInicioAtual - Divisor - AlturaTabela;
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a full-width gray section bar 10 points below the current row and leaves the
        /// cursor one field row (21 points) below the bar, ready for NovoCampo. Example: from Y 512
        /// the bar sits at 502 and the fields at 481.
        /// </summary>
        private void NovoHeader(string titulo)
        {
            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaHeader;
            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, AlturaHeader);
            _cb.Fill();
            // Fill goes back to black because text is painted with the fill colour; without this,
            // the title and later text would be light gray.
            _cb.SetColorFill(BaseColor.Black);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(13, _posYInicioAtual + 2);
            _cb.ShowText(titulo);
            _cb.EndText();

            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela;
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Merges summary entries that share protocol date, protocol number and lot, summing their
        /// four amounts, then draws one slice of eight of them in a fixed 91-point ruled table.
        /// Example: entries of 100 and 50 under the same protocol and lot appear as one row of 150.
        /// </summary>
        private void DadosResumo(IList<ct_dadosResumoDemonstrativo> dadosResumo)
        {
            var items = dadosResumo.GroupBy(x => new { x.dataProtocolo, x.numeroProtocolo, x.numeroLote })
                 .Select(g => new ct_dadosResumoDemonstrativo
                 {
                     dataProtocolo = g.Key.dataProtocolo,
                     numeroProtocolo = g.Key.numeroProtocolo,
                     numeroLote = g.Key.numeroLote,
                     valorInformado = g.Sum(x => x.valorInformado),
                     valorProcessado = g.Sum(x => x.valorProcessado),
                     valorLiberado = g.Sum(x => x.valorLiberado),
                     valorGlosa = g.Sum(x => x.valorGlosa),
                 })
                 .Skip(_skip).Take(8).ToList();

            // Advanced by a full page even when fewer than eight rows were taken; GerarPdf's loop
            // compares this offset with the grouped count.
            _skip = _skip + 8;

            // The slice is padded to eight entries, so the table always shows eight ruled lines
            // whether or not text is written on them.
            var vazios = 8 - items.Count;
            for (var i = 0; i < vazios; i++)
                items.Add(new ct_dadosResumoDemonstrativo());

            // Undoes the field-row step NovoHeader just made, putting the cursor back at the
            // header bar; the next step places the box top 3 points below that bar.
            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;

            _posYInicioAtual = _posYInicioAtual - Divisor - 91;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, 91);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            // Column titles sit 5 points below the box top, and each row is 10 points lower. Eight
            // rows reach 80 points down, and the last rule lands 3 points further (5 + 80 + 3 = 88
            // of 91).
            var yLinha = _posYInicioAtual + 91 - MargemTabela;
            _cb.SetTextMatrix(20, yLinha);
            _cb.ShowText("14 - Data do Protocolo");
            _cb.SetTextMatrix(135, yLinha);
            _cb.ShowText("15 - Número do Protocolo");
            _cb.SetTextMatrix(255, yLinha);
            _cb.ShowText("16 - Número do Lote");
            _cb.SetTextMatrix(370, yLinha);
            _cb.ShowText("17 - Valor Informado");
            _cb.SetTextMatrix(485, yLinha);
            _cb.ShowText("18 - Valor Processado");
            _cb.SetTextMatrix(600, yLinha);
            _cb.ShowText("19 - Valor Liberado");
            _cb.SetTextMatrix(715, yLinha);
            _cb.ShowText("20 - Valor da Glosa");
            _cb.EndText();

            var soma = 0;
            foreach (var debitoCredito in items)
            {
                // soma is this row's offset below the titles: 10 for the first row, 80 for the
                // eighth.
                soma += MarginPagina;

                // Rows with a null numeroProtocolo get only their ruled lines.
                if (debitoCredito.numeroProtocolo != null)
                {
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                    _cb.SetTextMatrix(25, yLinha - soma);
                    _cb.ShowText(debitoCredito.dataProtocolo.ToString("dd/MM/yyyy"));
                    _cb.SetTextMatrix(140, yLinha - soma - 1);
                    _cb.ShowText(debitoCredito.numeroProtocolo ?? string.Empty);
                    _cb.SetTextMatrix(260, yLinha - soma - 1);
                    _cb.ShowText(debitoCredito.numeroLote ?? string.Empty);
                    _cb.SetTextMatrix(440, yLinha - soma - 1);
                    // Amounts use the current culture's "N" format and are padded on the left to
                    // at least 10 characters.
                    _cb.ShowText(debitoCredito.valorInformado.ToString("N", CultureInfo.CurrentCulture).PadLeft(MarginPagina));
                    _cb.SetTextMatrix(555, yLinha - soma - 1);
                    _cb.ShowText(debitoCredito.valorProcessado.ToString("N", CultureInfo.CurrentCulture).PadLeft(MarginPagina));
                    _cb.SetTextMatrix(670, yLinha - soma - 1);
                    _cb.ShowText(debitoCredito.valorLiberado.ToString("N", CultureInfo.CurrentCulture).PadLeft(MarginPagina));
                    _cb.SetTextMatrix(785, yLinha - soma - 1);
                    _cb.ShowText(debitoCredito.valorGlosa.ToString("N", CultureInfo.CurrentCulture).PadLeft(MarginPagina));
                    _cb.EndText();
                }

                // Each of the seven columns gets a 105-point gray rule 3 points below its text,
                // with columns starting 115 points apart from X 20. The stroke returns to black so
                // later boxes keep black outlines.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, yLinha - soma - Divisor);
                _cb.LineTo(125, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(135, yLinha - soma - Divisor);
                _cb.LineTo(240, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(255, yLinha - soma - Divisor);
                _cb.LineTo(360, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(370, yLinha - soma - Divisor);
                _cb.LineTo(475, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(485, yLinha - soma - Divisor);
                _cb.LineTo(590, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(600, yLinha - soma - Divisor);
                _cb.LineTo(705, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(715, yLinha - soma - Divisor);
                _cb.LineTo(820, yLinha - soma - Divisor);
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            // Resets X so the next field row starts at the left margin.
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws the per-date debits and credits table as a fixed 41-point box with four column
        /// titles and three ruled rows and writes no entry text. 41 is what the 11 + 10 × rows
        /// formula of DebitosCreditosDemonstrativo gives for three rows.
        /// </summary>
        private void DebitosCreditosDataPagamento()
        {
            // As in DadosResumo, the field-row step from NovoHeader is undone, so the box top
            // lands 3 points below the header bar.
            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;

            _posYInicioAtual = _posYInicioAtual - Divisor - 41;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, 41);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            var yLinha = _posYInicioAtual + 41 - MargemTabela;
            _cb.SetTextMatrix(20, yLinha);
            _cb.ShowText("25 - Indicação");
            _cb.SetTextMatrix(135, yLinha);
            _cb.ShowText("26 - Código do Débito/Crédito");
            _cb.SetTextMatrix(255, yLinha);
            _cb.ShowText("27 - Descrição do Débito/Crédito");
            _cb.SetTextMatrix(715, yLinha);
            _cb.ShowText("28 - Valor (R$)");
            _cb.EndText();

            var soma = 0;
            for (var i = 1; i <= 3; i++)
            {
                soma += MarginPagina;

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, yLinha - soma - Divisor);
                _cb.LineTo(125, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(135, yLinha - soma - Divisor);
                _cb.LineTo(240, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                // The description column's rule runs from 255 to 700, across the space of four
                // summary columns.
                _cb.MoveTo(255, yLinha - soma - Divisor);
                _cb.LineTo(700, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(715, yLinha - soma - Divisor);
                _cb.LineTo(820, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.SetColorStroke(BaseColor.Black);
            }

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Lists each statement-level debit or credit in a box whose height grows with the count,
        /// 11 points plus 10 per entry; Report's page-break check uses the same formula. Example:
        /// three entries give a 41-point box, and none give an 11-point box holding only the
        /// titles.
        /// </summary>
        private void DebitosCreditosDemonstrativo(IList<ct_descontos> debitosCreditosPorData)
        {
            // A missing list is treated as empty, so only the title line is drawn.
            if (debitosCreditosPorData == null)
                debitosCreditosPorData = new List<ct_descontos>();

            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;

            var contDescontos = debitosCreditosPorData.Count;
            var tamanho = 11 + MarginPagina * contDescontos;

            _posYInicioAtual = _posYInicioAtual - Divisor - tamanho;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, tamanho);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            var yLinha = _posYInicioAtual + tamanho - MargemTabela;
            _cb.SetTextMatrix(20, yLinha);
            _cb.ShowText("36 - Indicação");
            _cb.SetTextMatrix(135, yLinha);
            _cb.ShowText("37 - Código do Débito/Crédito");
            _cb.SetTextMatrix(255, yLinha);
            _cb.ShowText("38 - Descrição do Débito/Crédito");
            _cb.SetTextMatrix(715, yLinha);
            _cb.ShowText("39 - Valor (R$)");
            _cb.EndText();

            var soma = 0;
            foreach (var debitoCredito in debitosCreditosPorData)
            {
                soma += MarginPagina;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                _cb.SetTextMatrix(25, yLinha - soma);

                // The indicator and the code are turned into display text through their enum
                // descriptions; GetDescription supplies the text shown.
                var indicadorDebitoCredito = (IndicadorDebitoCredito)EnumIndicadorDebitoCreditoToInt(debitoCredito.indicador);
                _cb.ShowText(indicadorDebitoCredito.GetDescription());

                _cb.SetTextMatrix(140, yLinha - soma - 1);
                var codigoDebitoCredito =
                    (CodigoDebitoCredito)EnumCodigoDebitoCreditoToInt(debitoCredito.tipoDebitoCredito);
                _cb.ShowText(codigoDebitoCredito.GetDescription());

                _cb.SetTextMatrix(260, yLinha - soma - 1);
                _cb.ShowText(debitoCredito.descricaoDbCr ?? string.Empty);

                _cb.SetTextMatrix(785, yLinha - soma - 1);
                // The amount is formatted with "N", padded to at least 10 characters and placed
                // near the right end of the box.
                _cb.ShowText(debitoCredito.valorDbCr.ToString("N").PadLeft(MarginPagina));
                _cb.EndText();

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, yLinha - soma - Divisor);
                _cb.LineTo(125, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(135, yLinha - soma - Divisor);
                _cb.LineTo(240, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(255, yLinha - soma - Divisor);
                _cb.LineTo(700, yLinha - soma - Divisor);
                _cb.ClosePathStroke();

                _cb.MoveTo(715, yLinha - soma - Divisor);
                _cb.LineTo(820, yLinha - soma - Divisor);
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            // Resets X so the next field row starts at the left margin.
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws the 41-point gray observation box with only its title. It uses the cursor
        /// directly, so its top sits 3 points below the bottom of the net totals row;
        /// ClosePathFillStroke fills and outlines it in one step.
        /// </summary>
        private void Observacoes()
        {
            _posYInicioAtual = _posYInicioAtual - Divisor - 41;
            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, 41);
            _cb.ClosePathFillStroke();
            // Fill returns to black so the title text is not painted light gray.
            _cb.SetColorFill(BaseColor.Black);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            var yLinha = _posYInicioAtual + 41 - MargemTabela;
            _cb.SetTextMatrix(13, yLinha);
            _cb.ShowText("43 - Observação / justificativa");
            _cb.EndText();
        }
    }
}
