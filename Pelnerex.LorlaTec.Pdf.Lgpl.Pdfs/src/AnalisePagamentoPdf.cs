/*
 * Builds a landscape A4 PDF report of a payment analysis from a `ct_holerite` record and its
 * `ContratadoConvenio`, and returns the bytes. The constructor opens an iTextSharp document that
 * writes into a memory stream. `GerarPdf` then prints the header, the financial summary, the
 * protocol table and the guide table in that order, closes the document and reads the stream. All
 * sections share the vertical cursor `_altura`: each one draws at it and lowers it, and when a row
 * would fall too low a new page starts at 570 with the header reprinted. Any exception turns into
 * an error PDF from `PdfUtil.GerarPdf` and a false result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.Pdf.Dominio;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    public class AnalisePagamentoPdf
    {
        /// <summary>
        /// `GerarPdf` closes this document, so a second call on the same instance would write to a
        /// closed document.
        /// </summary>
        private readonly Document _doc;
        /// <summary>
        /// The generated PDF collects here; it is read only after `_doc.Close()` has written the
        /// end of the file.
        /// </summary>
        private readonly MemoryStream _output;
        /// <summary>
        /// Direct content of the writer: text and shapes drawn here use absolute page coordinates
        /// in points, measured from the bottom-left corner, and ignore the margins.
        /// </summary>
        private readonly PdfContentByte _cb;
        /// <summary>
        /// One shared column reused for every centred title and right-aligned number: each
        /// `SetSimpleColumn` replaces the previous text and rectangle, and `Go` renders it.
        /// </summary>
        private readonly ColumnText _ct;
        /// <summary>
        /// Baseline y of the row being printed. It starts near the top of the page and is lowered
        /// by each row and section.
        /// </summary>
        private int _altura;

        public AnalisePagamentoPdf()
        {
            // A rotated A4 page is 842 by 595 points. The margins only affect content added
            // through `_doc.Add`, such as the logos, which set absolute positions anyway.
            _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);

            _output = new MemoryStream();

            PdfWriter writer = PdfWriter.GetInstance(_doc, _output);

            _doc.AddTitle("ANÁLISE DE PAGAMENTO");
            // The document must be open before `DirectContent` is taken and before anything is
            // drawn or added.
            _doc.Open();

            _cb = writer.DirectContent;

            // This width applies to the outlines of the grey section bands and the header box.
            _cb.SetLineWidth(0.5f);

            _ct = new ColumnText(_cb);
        }

        public bool GerarPdf(ContratadoConvenio contratadoConvenio, ct_holerite holerite, out byte[] pdfByteArray)
        {
            try
            {
                // 570 is the top row position on the 595-point page; every page break resets to
                // the same value before reprinting the header.
                _altura = 570;

                // With `_altura` at 570 the header uses 48 + 15 + 20 points, so the summary starts
                // at 487.
                ImprimirCabecalho(contratadoConvenio, holerite);

                ImprimirResumoFinanceiro(holerite.dadosTotais);

                // A null `dadosProtocolos` makes `ToList` throw, and the catch below turns that
                // into the error result.
                ImprimirProtocolos(holerite.dadosProtocolos.ToList(), contratadoConvenio, holerite);

                // Only the guides of the first production entry are printed. An empty
                // `dadosProducao` yields null here, and `ImprimirGuias` returns without drawing.
                ImprimirGuias(holerite.dadosProducao.FirstOrDefault()?.guias, contratadoConvenio, holerite);

                // Closing the document writes the final PDF structure into `_output`, so `ToArray`
                // must come after it.
                _doc.Close();

                pdfByteArray = _output.ToArray();

                return true;
            }
            catch (Exception ex)
            {
                // On failure the out parameter still receives a PDF, built from the exception, and
                // false tells the caller that it is not the report.
                pdfByteArray = PdfUtil.GerarPdf(ex);

                return false;
            }
        }

        /// <summary>
        /// Prints a titled band, then a block for each guide: a summary line, one row per service,
        /// and a subtotal of the four amounts. The column labels come just before the first service
        /// of each guide. A guide line breaks the page when the cursor reaches 20, and a service
        /// row breaks it at 35.
        /// </summary>
        private void ImprimirGuias(IList<ct_guia> guias, ContratadoConvenio contratadoConvenio, ct_holerite holerite)
        {
            if (guias == null || !guias.Any())
            {
                return;
            }

            // Fills a grey band from x 0 to 850 and from `_altura` - 7 to `_altura` + 3. The fill
            // colour is reset to black afterwards so that later text is not grey.
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0d, _altura + 3);
            _cb.LineTo(850, _altura + 3);
            _cb.LineTo(850, _altura - 7);
            _cb.LineTo(0f, _altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);

            // The column's top edge is `_altura` + 10, and with a leading of 15 the first baseline
            // falls at about `_altura` - 5, inside the grey band. The title is centred across x 0
            // to 850.
            _ct.SetSimpleColumn(new Phrase(new Chunk("GUIAS PROCESSADAS", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL)))
                , 0, _altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();

            foreach (var guia in guias)
            {
                // Each guide line takes 20 points. Once the cursor reaches 20 the guide moves to a
                // new page, where the reprinted header leaves the cursor at 487.
                _altura = _altura - 20;
                if (_altura <= 20)
                {
                    _altura = 570;
                    _doc.NewPage();
                    ImprimirCabecalho(contratadoConvenio, holerite);
                }

                _cb.BeginText();

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(15, _altura);
                _cb.ShowText("Guia: " + guia.numeroGuia);

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(100, _altura);
                _cb.ShowText("Beneficiário: " + guia.carteiraBeneficiario + " " + guia.nomeBeneficiario);

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(400, _altura);
                _cb.ShowText("Tipo de Guia: " + guia.tipoGuia);

                _cb.EndText();

                // The counter only detects the first service of the guide, so the column labels
                // print once per guide.
                int contadorServicos = 0;
                // The totals start again for each guide and feed only that guide's subtotal row.
                decimal totalCobrado = 0, totalGlosado = 0, totalCredito = 0, totalLiberado = 0;
                foreach (var servico in guia.servicos)
                {
                    // Each service row takes 10 points. The threshold of 35 keeps room for the
                    // label row and the subtotal below it.
                    _altura = _altura - 10;
                    if (_altura <= 35)
                    {
                        _altura = 570;
                        _doc.NewPage();
                        ImprimirCabecalho(contratadoConvenio, holerite);
                    }

                    contadorServicos++;

                    if (contadorServicos == 1)
                    {
                    _cb.BeginText();
                    
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(15, _altura);
                    _cb.ShowText("Data Serviço");

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(75, _altura);
                    _cb.ShowText("Procedimento");

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(350, _altura);
                    _cb.ShowText("Qtde.");
                    
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(385, _altura);
                    _cb.ShowText("Valor Cobrado");

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(450, _altura);
                    _cb.ShowText("Valor Glosa");
                            
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(519, _altura);
                    _cb.ShowText("Valor Crédito");
                            
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(589, _altura);
                    _cb.ShowText("Valor Pago");
                           
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(649, _altura);
                    _cb.ShowText("Glosa");
                     
                    _cb.EndText();
                    
                    // Moves the first service row 10 points below the labels just printed.
                    _altura = _altura - 10;
                    }
                      
                    _cb.BeginText();

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(15, _altura);
                    // Service dates use dashes, while the protocol table uses slashes.
                    _cb.ShowText(servico.dataServico.ToString("dd-MM-yyyy"));
                    
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(75, _altura);
                    _cb.ShowText(servico.codigo ?? "");
                    
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(115, _altura);
                    // The description starts at x 115, right after the code at 75, and is limited
                    // by the `Truncate` extension with a length of 55.
                    _cb.ShowText(servico.descricao.Truncate(55) ?? "");

                    _cb.EndText();

                    // The column spans x 0 to 368, so with right alignment the quantity ends at
                    // 368. The top of `_altura` + 10 with a leading of 10 puts its baseline at
                    // `_altura`, level with the text drawn through `_cb`.
                    _ct.SetSimpleColumn(new Phrase(new Chunk(servico.quantidade.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                        , 0, _altura + 10, 368, 10, 10, Element.ALIGN_RIGHT);
                    _ct.Go();

                    totalCobrado = totalCobrado + servico.totalCobrado;
                    // Each amount is added to the guide total before it is printed. Right edges
                    // 435, 490, 549 and 618 place the amounts under the labels that start at 385,
                    // 450, 519 and 589.
                    _ct.SetSimpleColumn(new Phrase(new Chunk(servico.totalCobrado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                        , 0, _altura + 10, 435, 10, 10, Element.ALIGN_RIGHT);
                    _ct.Go();

                    totalGlosado = totalGlosado + servico.totalGlosado;
                    // Amounts use the plain decimal format and keep the value's own scale: under
                    // pt-BR, 1234.5m prints as "1234,5". The protocol subtotals use "N" and would
                    // print "1.234,50".
                    _ct.SetSimpleColumn(new Phrase(new Chunk(servico.totalGlosado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                        , 0, _altura + 10, 490, 10, 10, Element.ALIGN_RIGHT);
                    _ct.Go();

                    totalCredito = totalCredito + servico.totalCredito;
                    _ct.SetSimpleColumn(new Phrase(new Chunk(servico.totalCredito.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                        , 0, _altura + 10, 549, 10, 10, Element.ALIGN_RIGHT);
                    _ct.Go();
                    
                    totalLiberado = totalLiberado + servico.totalLiberado;
                    _ct.SetSimpleColumn(new Phrase(new Chunk(servico.totalLiberado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                        , 0, _altura + 10, 618, 10, 10, Element.ALIGN_RIGHT);
                    _ct.Go();

                    // Only the first glosa of a service is shown, as code and description joined
                    // by a dash and truncated to 43, in the column labelled "Glosa" at x 649.
                    var glosa = servico.glosas?.FirstOrDefault();
                    if (glosa != null)
                    {
                    _cb.BeginText();

                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(649, _altura);
                    _cb.ShowText((glosa.codigoGlosa + "-" + glosa.descricaoGlosa).Truncate(43));
                    _cb.EndText();
                    }
                }

                // The subtotal row sits 10 points below the last service, with no page-break
                // check.
                _altura = _altura - 10;

                _cb.BeginText();

                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(15, _altura);
                _cb.ShowText("Sub Total: ");

                _cb.EndText();

                // The four subtotals reuse the right edges of the service amounts so that they
                // line up under them, in bold.
                _ct.SetSimpleColumn(new Phrase(new Chunk(totalCobrado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                    , 0, _altura + 10, 435, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                _ct.SetSimpleColumn(new Phrase(new Chunk(totalGlosado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                    , 0, _altura + 10, 490, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                _ct.SetSimpleColumn(new Phrase(new Chunk(totalCredito.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                    , 0, _altura + 10, 549, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                _ct.SetSimpleColumn(new Phrase(new Chunk(totalLiberado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                    , 0, _altura + 10, 618, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();
            }
        }

        /// <summary>
        /// Prints the protocol table: a titled band, bold column labels, one row per protocol and a
        /// subtotal row. Every x position is offset by `x` (120), which shifts the whole table
        /// right. Calling `Any` on a null list throws, which `GerarPdf`'s catch handles.
        /// </summary>
        private void ImprimirProtocolos(IList<ct_protocolo> protocolos, ContratadoConvenio contratadoConvenio, ct_holerite holerite)
        {
            if (!protocolos.Any())
            {
                return;
            }

            // Same grey band as the other sections, but one point taller on each side (`_altura` -
            // 8 to `_altura` + 4).
            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0d, _altura + 4);
            _cb.LineTo(850, _altura + 4);
            _cb.LineTo(850, _altura - 8);
            _cb.LineTo(0f, _altura - 8);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);

            _ct.SetSimpleColumn(new Phrase(new Chunk("PROTOCOLOS", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL)))
                , 0, _altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();

            // Base offset: labels sit at 135, 210, 290, 370, 470, 560, 650 and 730.
            var x = 120;

            // The label row sits 20 points below the title.
            _altura = _altura - 20;

            _cb.BeginText();

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x+15, _altura);
            _cb.ShowText("Nº Protocolo");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x+90, _altura);
            _cb.ShowText("Data Recebimento");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x + 170, _altura);
            _cb.ShowText("Data Pagamento");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x + 250, _altura);
            _cb.ShowText("Valor Apresentado");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x + 350, _altura);
            _cb.ShowText("Valor Glosado");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x + 440, _altura);
            _cb.ShowText("Valor Crédito");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x + 530, _altura);
            _cb.ShowText("Valor Liberado");

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(x + 610, _altura);
            _cb.ShowText("Nº Lote");

            _cb.EndText();

            decimal totalApresentado = 0, totalGlosado = 0, totalCredito = 0, totalLiberado = 0;
            foreach (var protocolo in protocolos)
            {
                _altura = _altura - 10;
                // Each protocol takes 10 points. At a cursor of 20 or less a new page starts with
                // the header, but the column labels are not reprinted.
                if (_altura <= 20)
                {
                    _altura = 570;
                    _doc.NewPage();
                    ImprimirCabecalho(contratadoConvenio, holerite);
                }

                // A null protocol number prints as an empty string. The number is right-aligned so
                // that it ends at x 185.
                _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.nroProtocolo == null ? string.Empty : protocolo.nroProtocolo.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                    , 0, _altura + 10, x+65, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                _cb.BeginText();

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x + 100, _altura);
                // The dates start at 220 and 300, 10 points right of their labels at 210 and 290.
                _cb.ShowText(protocolo.dataRecebimento.ToString("dd/MM/yyyy"));

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x + 180, _altura);
                _cb.ShowText(protocolo.dataPagamento.ToString("dd/MM/yyyy"));

                _cb.EndText();

                // Each value is added to its total before printing. The right edges 439, 520, 605
                // and 690 put the values under the labels at 370, 470, 560 and 650.
                totalApresentado = totalApresentado + protocolo.valorApresentado;
                _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.valorApresentado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                    , 0, _altura + 10, x+319, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                totalGlosado = totalGlosado + protocolo.valorGlosado;
                _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.valorGlosado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                    , 0, _altura + 10, x+400, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                totalCredito = totalCredito + protocolo.valorCredito;
                _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.valorCredito.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                    , 0, _altura + 10, x+485, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                totalLiberado = totalLiberado + protocolo.valorLiberado;
                _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.valorLiberado.ToString(CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.NORMAL)))
                    , 0, _altura + 10, x+570, 10, 10, Element.ALIGN_RIGHT);
                _ct.Go();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x + 610, _altura);
                // A null batch number prints as empty, at the same x as its label.
                _cb.ShowText(protocolo.nroLote ?? string.Empty);
                _cb.EndText();
            }

            _altura = _altura - 10;

            _cb.BeginText();

            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            // The "Sub Total: " label sits at 300, in the payment-date column, just left of the
            // first amount.
            _cb.SetTextMatrix(x + 180, _altura);
            _cb.ShowText("Sub Total: ");

            _cb.EndText();

            // The subtotals use the "N" format (group separators and two decimals in the current
            // culture), unlike the unformatted amounts in each row.
            _ct.SetSimpleColumn(new Phrase(new Chunk(totalApresentado.ToString("N", CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                , 0, _altura + 10, x+319, 10, 10, Element.ALIGN_RIGHT);
            _ct.Go();

            _ct.SetSimpleColumn(new Phrase(new Chunk(totalGlosado.ToString("N", CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                , 0, _altura + 10, x+400, 10, 10, Element.ALIGN_RIGHT);
            _ct.Go();

            _ct.SetSimpleColumn(new Phrase(new Chunk(totalCredito.ToString("N", CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                , 0, _altura + 10, x+485, 10, 10, Element.ALIGN_RIGHT);
            _ct.Go();

            _ct.SetSimpleColumn(new Phrase(new Chunk(totalLiberado.ToString("N", CultureInfo.CurrentCulture), FontFactory.GetFont("Courier", 7, Font.BOLD)))
                , 0, _altura + 10, x + 570, 10, 10, Element.ALIGN_RIGHT);
            _ct.Go();

            // Leaves a 15-point gap before the guide section.
            _altura = _altura - 15;
        }

        /// <summary>
        /// Draws the page header: optional logos, a fixed outlined box, the report title, and two
        /// lines with the provider, the tax id and the bank and payment data. Every caller sets
        /// `_altura` to 570 first, so positions derived from it line up with the fixed box. The
        /// method lowers `_altura` by 83 in total.
        /// </summary>
        private void ImprimirCabecalho(ContratadoConvenio contratadoConvenio, ct_holerite holerite)
        {

            // The logo base path comes from the current parameters. Without a configured path both
            // logos are skipped and only text is drawn.
            string apiMapPath = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");

            if (apiMapPath != "")
            {

                // The file name combines the path, a fixed prefix and the agreement's `NomeLogo`.
                // A missing file makes `GetInstance` throw, which ends in `GerarPdf`'s catch.
                Image gif = Image.GetInstance(apiMapPath + "/daldaren" + contratadoConvenio.Convenio.NomeLogo + ".png");
                gif.ScalePercent(40);
                // With `_altura` at 570 this logo's lower-left corner sits at (15, 545), above the
                // box.
                gif.SetAbsolutePosition(15, _altura-25);

                _doc.Add(gif);

            }

         // The box is fixed at y 500 to 535 and does not follow `_altura`. After the 48-point drop
         // below, the two text lines land at 522 and 507, inside it.
         _cb.Rectangle(-5, 500, 850, 35);
         _cb.Stroke();

            _cb.BeginText();

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            // With `_altura` at 570 the title baseline is 555, between the box and the top of the
            // page.
            _cb.SetTextMatrix(250, _altura - 15);
            _cb.ShowText("DEMONSTRATIVO DE PAGAMENTO E ANÁLISE DE CONTA");

            _cb.EndText();

            if (apiMapPath != "")
            {

                Image gif = Image.GetInstance(apiMapPath + "/ans" + contratadoConvenio.Convenio.NomeLogo + ".png");
                gif.ScalePercent(50);
                // The second logo is placed at (745, 555), level with the title baseline near the
                // right edge.
                gif.SetAbsolutePosition(745, _altura - 15);
                _doc.Add(gif);

            }

            _altura = _altura - 48;

            // Left edge of both text lines. Each label is followed by its bold value at a fixed
            // offset from this x.
            var x = 205;
            _cb.BeginText();

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(x, _altura);
            _cb.ShowText("Prestador: ");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(x + 50, _altura);
            // Null values print as empty strings throughout the header. The payment date is
            // formatted with slashes.
            _cb.ShowText(contratadoConvenio.Contratado.Nome??"");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(x + 310, _altura);
            _cb.ShowText("CNPJ/CPF: ");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(x + 365, _altura);
            _cb.ShowText(holerite.cnpjCpf??"");

            // The second line sits 15 points below the first.
            _altura = _altura - 15;

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(x, _altura);
            _cb.ShowText("Banco: ");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(x + 40, _altura);
            _cb.ShowText(holerite.banco??"");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(x + 90, _altura);
            _cb.ShowText("Agência: ");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(x + 130, _altura);
            _cb.ShowText(holerite.agencia??"");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(x + 180, _altura);
            _cb.ShowText("Conta: ");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(x + 210, _altura);
            _cb.ShowText(holerite.conta??"");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(x + 300, _altura);
            _cb.ShowText("Data de Pagamento: ");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(x + 390, _altura);
            _cb.ShowText(holerite.dataPagamento.ToString("dd/MM/yyyy"));

            _cb.EndText();

            // Leaves 20 points below the header, so on a fresh page the next content starts at
            // 487.
            _altura = _altura - 20;
        }

        /// <summary>
        /// Prints a titled band and then each total as a column: the bold description on top and
        /// the "N"-formatted value 10 points below. Calling `Any` on a null list throws and leads
        /// to the error result.
        /// </summary>
        private void ImprimirResumoFinanceiro(IList<ct_total> dadosTotais)
        {
            if (!dadosTotais.Any())
            {
                return;
            }

            _cb.SetRgbColorFill(210, 210, 210);
            _cb.MoveTo(0d, _altura + 3);
            _cb.LineTo(850, _altura + 3);
            _cb.LineTo(850, _altura - 7);
            _cb.LineTo(0f, _altura - 7);
            _cb.FillStroke();
            _cb.SetRgbColorFill(0, 0, 0);
            
            _ct.SetSimpleColumn(new Phrase(new Chunk("RESUMO FINANCEIRO", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL)))
                , 0, _altura + 10, 850, 15, 15, Element.ALIGN_CENTER);
            _ct.Go();

            // The offset grows by 100 before each use, so the columns start at x 203, 303, 403 and
            // so on.
            var x = 103;
            _altura = _altura - 20;
            foreach (var total in dadosTotais)
            {
                x = x + 100;

                _cb.BeginText();

                _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
                _cb.SetTextMatrix(x, _altura);
                _cb.ShowText(total.descricao);

                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(x, _altura - 10);
                _cb.ShowText(total.valor.ToString("N", CultureInfo.CurrentCulture));

                _cb.EndText();
            }

            // The cursor drops 20 before the loop and 25 after it, leaving room for the value line
            // and a gap before the protocols.
            _altura = _altura - 25;
        }
    }
}
