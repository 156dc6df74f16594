/*
 * Builds a payment statement PDF in memory with iTextSharp, drawing text at absolute coordinates
 * on the writer's direct content. The constructor opens an A4 document over a MemoryStream.
 * GerarPdf stores the agreement, payslip and mode in fields, optionally prints detailed listings
 * of consultation, SADT and inpatient guides, then prints a summary of production,
 * additions/deductions, taxes and totals, closes the document and returns its bytes. Each row
 * moves down the page by lowering the Altura property, whose setter starts a new page and redraws
 * the header once the position reaches 20 or less. Errors are caught, recorded in Mensagens and
 * reported through a false return.
 */
namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite;
    using Pelnerex.LorlaTec.Dominio.Entidades;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using Fenbetec.Dominio.Extensoes;
    using Fenbetec.Dominio.Servicos;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// GerarPdf closes the document that the constructor opened, and nothing in the class reopens
    /// it, so one instance yields one PDF.
    /// </summary>
    internal class ExtratoPagamentoPdf
    {
        private readonly Document _doc;
        private readonly MemoryStream _output;
        /// <summary>
        /// _cb draws left-aligned text and rectangles at exact points, while _ct wraps the same
        /// content and is used wherever text must be centered or right-aligned.
        /// </summary>
        private readonly PdfContentByte _cb;
        private readonly ColumnText _ct;
        /// <summary>
        /// Current baseline y in PDF points. The PDF origin is bottom-left, so subtracting moves
        /// down the page. Change it through Altura rather than directly so page breaks are applied.
        /// </summary>
        private int _altura;
        /// <summary>
        /// Collects the exception message of each failed GerarPdf call; nothing in the class clears
        /// it.
        /// </summary>
        public readonly IList<string> Mensagens = new List<string>();
        /// <summary>
        /// Set by GerarPdf and read by ImprimirCabecalho on every page, including pages started
        /// from the Altura setter, so they must be assigned before any break can occur.
        /// </summary>
        private ContratadoConvenio _contratadoConvenio;
        private ct_holerite _holerite;
        private bool _detalhado;

        public int Altura
        {
            get { return _altura; }
            // A value of 20 or less means the bottom edge of the frame drawn in the header has
            // been reached, so the setter opens a new page, resets to 700 and redraws the header.
            // Callers lower Altura before drawing a row, so that row lands at 700 on the new page:
            // for example, 25 - 10 = 15 triggers the break.
            set
            {
                _altura = value;
                if (_altura > 20)
                    return;

                _doc.NewPage();
                // Assigning through the property re-enters this setter, but 700 is above 20, so it
                // returns at once. The header uses fixed coordinates and does not depend on the
                // value.
                Altura = 700;
                ImprimirCabecalho();
            }
        }


        public ExtratoPagamentoPdf()
        {
            // A4 is 595 by 842 points. The margins are left, right, top and bottom, but all
            // drawing below uses absolute coordinates.
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            // The writer is bound to the document before Open so that everything written goes into
            // _output.
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();
            // The direct content is taken after Open, and ColumnText is built on it so both kinds
            // of drawing share the same pages.
            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5F);
            _ct = new ColumnText(_cb);
        }

        /// <summary>
        /// Returns true with the finished PDF, or false with whatever bytes were written before the
        /// exception.
        /// </summary>
        public bool GerarPdf(ContratadoConvenio contratadoConvenio, ct_holerite holerite,
            bool detalhado, out byte[] pdfByteArray)
        {
            try
            {
                // Set before the fields are assigned. Because 700 is above the break threshold,
                // the setter does not call ImprimirCabecalho while the fields are unset or still
                // hold a previous call's values.
                Altura = 700;
                _contratadoConvenio = contratadoConvenio;
                _holerite = holerite;
                _detalhado = detalhado;
                // Detailed mode prints the guide listings starting on the first page. The summary
                // always follows on a page of its own.
                if (detalhado)
                {
                    ImprimirCabecalho();

                    var consultas = _holerite.GetConsultas();
                    ImprimirConsultas(consultas, _holerite.GetQtdeConsulta());

                    var sadts = _holerite.GetSadts();
                    ImprimirSadts(sadts, _holerite.GetQtdeSadt());

                    var internacoes = _holerite.GetInternacoes();
                    // Inpatient guides reuse the SADT layout. ImprimirSadts titles the block from
                    // the first guide's isSadt result, so it reads INTERNAÇÕES only when that
                    // guide is not an SADT.
                    ImprimirSadts(internacoes, _holerite.GetQtdeInternacao());

                    // Forces the summary onto a fresh page even when the listings left room.
                    _doc.NewPage();
                }

                // The summary starts at 680, below the frame top at 715 and the header lines at
                // 750 and 730. Section headings sit at x 40 and their rows are indented to x 80.
                ImprimirCabecalho();
                Altura = 680;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 11);
                _cb.SetTextMatrix(40, Altura);
                _cb.ShowText("Produção: ");
                _cb.EndText();
                // Each production entry takes 25 points. Its label is fixed text, and only
                // TotalProducao varies.
                foreach (var item in _holerite.dadosProducao)
                {
                    Altura = Altura - 25;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                    _cb.SetTextMatrix(80, Altura);
                    _cb.ShowText("PRODUÇÃO");
                    _cb.SetTextMatrix(430, Altura);
                    _cb.ShowText("Valor: R$ ");
                    // Courier gives every character the same width, so padding to 10 characters
                    // right-aligns the amount from x 480. For example, 1234.5 with the N format,
                    // in a culture using dot grouping and comma decimals, gives 1.234,50, which is
                    // padded with two leading spaces. The output depends on the thread's current
                    // culture.
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 9);
                    _cb.SetTextMatrix(480, Altura);
                    _cb.ShowText(item.TotalProducao.ToString("N", CultureInfo.CurrentCulture).PadLeft(10));
                    _cb.EndText();
                }

                // Sections are separated by 40 points instead of the 25-point row step.
                Altura = Altura - 40;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 11);
                _cb.SetTextMatrix(40, Altura);
                _cb.ShowText("Dados Acréscimos/Descontos: ");
                _cb.EndText();
                foreach (var item in _holerite.dadosAcresDesc)
                {
                    Altura = Altura - 25;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                    _cb.SetTextMatrix(80, Altura);
                    _cb.ShowText(item.descricao);
                    _cb.SetTextMatrix(430, Altura);
                    _cb.ShowText("Valor: R$ ");
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 9);
                    _cb.SetTextMatrix(480, Altura);
                    _cb.ShowText(item.valor.ToString("N", CultureInfo.CurrentCulture).PadLeft(10));
                    _cb.EndText();
                }

                Altura = Altura - 40;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 11);
                _cb.SetTextMatrix(40, Altura);
                _cb.ShowText("Dados Impostos: ");
                _cb.EndText();
                foreach (var item in _holerite.dadosImpostos)
                {
                    Altura = Altura - 25;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                    _cb.SetTextMatrix(80, Altura);
                    // @base is printed with plain ToString, not the N format and padding used for
                    // valor.
                    _cb.ShowText(item.descricao + "   (Base de Cálculo: " + item.@base.ToString() + ")");
                    _cb.SetTextMatrix(430, Altura);
                    _cb.ShowText("Valor: R$ ");
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 9);
                    _cb.SetTextMatrix(480, Altura);
                    _cb.ShowText(item.valor.ToString("N", CultureInfo.CurrentCulture).PadLeft(10));
                    _cb.EndText();
                }

                Altura = Altura - 40;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 11);
                _cb.SetTextMatrix(40, Altura);
                _cb.ShowText("Totais: ");
                _cb.EndText();
                foreach (var item in _holerite.dadosTotais)
                {
                    Altura = Altura - 25;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
                    _cb.SetTextMatrix(80, Altura);
                    _cb.ShowText(item.descricao);
                    _cb.SetTextMatrix(430, Altura);
                    _cb.ShowText("Valor: R$ ");
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 9);
                    _cb.SetTextMatrix(480, Altura);
                    _cb.ShowText(item.valor.ToString("N", CultureInfo.CurrentCulture).PadLeft(10));
                    _cb.EndText();
                }

                // Close completes the PDF in _output, so ToArray is read afterwards to get the
                // whole file.
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception e)
            {
                // The document is not closed on this path, so the returned bytes are only what the
                // writer had emitted so far. A null InnerException adds nothing after the
                // separator.
                pdfByteArray = _output.ToArray();
                Mensagens.Add(e.Message + " - " + e.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Draws the fixed page header: optional logos, the title box, the outer frame, and the
        /// provider and bank details. All positions are absolute, so the method neither reads nor
        /// changes Altura and can run at any point.
        /// </summary>
        private void ImprimirCabecalho()
        {
            // Logos are drawn only when the ApiMapPath parameter has a value. Both file names join
            // that path, a fixed prefix, the agreement's NomeLogo and .png. An exception while
            // loading an image propagates to GerarPdf's catch.
            var pathSite = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!string.IsNullOrWhiteSpace(pathSite))
            {
                var logoPath = pathSite + "/daldaren" + _contratadoConvenio.Convenio.NomeLogo + ".png";
                var imgLogo = Image.GetInstance(logoPath);
                imgLogo.ScalePercent(40F);
                // Scaled to 40% and anchored by its lower-left corner at (15, 785), left of the
                // title box, which spans x 120 to 475 and y 780 to 830.
                imgLogo.SetAbsolutePosition(15, 785);
                _doc.Add(imgLogo);
            }

            _cb.Rectangle(120, 780, 355, 50);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);

            // Each title is centered by hand inside the box: the longer detailed title starts at x
            // 179 and the short one at x 218. AddTitle runs on every header call.
            if (_detalhado)
            {
                _doc.AddTitle("DETALHADO");
                _cb.SetTextMatrix(179, 800);
                _cb.ShowText("EXTRATO DE PAGAMENTO DETALHADO");
            }
            else
            {
                _doc.AddTitle("RESUMIDO");
                _cb.SetTextMatrix(218, 800);
                _cb.ShowText("EXTRATO DE PAGAMENTO");
            }

            _cb.EndText();

            if (!string.IsNullOrWhiteSpace(pathSite))
            {
                var logoPath2 = pathSite + "/ans" + _contratadoConvenio.Convenio.NomeLogo + ".png";
                var imgLogo2 = Image.GetInstance(logoPath2);
                imgLogo2.ScalePercent(50);
                // Placed at x 493, just right of the title box's right edge at 475.
                imgLogo2.SetAbsolutePosition(493, 795);
                _doc.Add(imgLogo2);
            }

            // The outer frame runs from (10, 20) to (585, 715). Its bottom edge matches the
            // threshold in the Altura setter, and its top lies above the 700 where new pages
            // restart.
            _cb.Rectangle(10, 20, 575, 695);
            _cb.Stroke();

            // Labels are regular and values bold, each value at a fixed x just after its label.
            // Null values are printed as empty strings.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(80, 750);
            _cb.ShowText("Prestador: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(126, 750);
            _cb.ShowText(_contratadoConvenio.Contratado.Nome ?? "");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(395, 750);
            _cb.ShowText("CNPJ/CPF: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(445, 750);
            _cb.ShowText(_holerite.cnpjCpf ?? "");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(80, 730);
            _cb.ShowText("Banco: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(113, 730);
            _cb.ShowText(_holerite.banco ?? "");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(165, 730);
            _cb.ShowText("Agência: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(205, 730);
            _cb.ShowText(_holerite.agencia ?? "");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(270, 730);
            _cb.ShowText("Conta: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(300, 730);
            _cb.ShowText(_holerite.conta ?? "");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(385, 730);
            _cb.ShowText("Data de Pagamento: ");
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 9);
            _cb.SetTextMatrix(470, 730);
            // In .NET custom formats the slash is the culture's date separator, so only the day,
            // month and year order is fixed.
            _cb.ShowText(_holerite.dataPagamento.ToString("dd/MM/yyyy"));

            _cb.EndText();
        }

        /// <summary>
        /// Prints one row for each service of each consultation guide, then a grand total. An empty
        /// list prints nothing, not even the title, and leaves Altura unchanged.
        /// </summary>
        private void ImprimirConsultas(IList<ct_guia> consultas, string qtdeConsulta)
        {
            if (!consultas.Any()) return;

            // The title is centered across the full page width from 0 to 595. The column top is
            // Altura + 10 with 15-point leading, and Go renders it at once.
            _ct.SetSimpleColumn(new Phrase(new Chunk("CONSULTAS", FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))),
                0, Altura + 10, 595, 10, 15f, Element.ALIGN_CENTER);
            _ct.Go();

            // Heading x positions match the data rows below, which also use x 130 for the
            // beneficiary name and x 285 for the service description.
            Altura = Altura - 15;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(15, Altura);
            _cb.ShowText("Nº Guia");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(55, Altura);
            _cb.ShowText("Beneficiário");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(250, Altura);
            _cb.ShowText("Procedimento");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(465, Altura);
            _cb.ShowText("Data Serviço");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(520, Altura);
            _cb.ShowText("Quant.");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(555, Altura);
            _cb.ShowText("Valor.");
            _cb.EndText();

            var soma = 0.0M;
            foreach (var item in consultas)
            {
                // Guide number and beneficiary are repeated on every service row, unlike the
                // grouped SADT layout.
                foreach (var servico in item.servicos)
                {
                    Altura = Altura - 10;
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(15, Altura);
                    _cb.ShowText(item.numeroGuia ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(55, Altura);
                    // At 7-point Courier each character is 4.2 points wide. So 28 characters from
                    // x 130 end near 247.6, before the 250 column, and 41 from x 285 end near
                    // 457.2, before 465.
                    _cb.ShowText(item.carteiraBeneficiario.RemoveMascara() ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(130, Altura);
                    _cb.ShowText(item.nomeBeneficiario.Truncate(28) ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(250, Altura);
                    _cb.ShowText(servico.codigo ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(285, Altura);
                    _cb.ShowText(servico.descricao.Truncate(41) ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(465, Altura);
                    _cb.ShowText(servico.dataServico.ToString("dd/MM/yyyy"));
                    _cb.EndText();

                    // Quantity and value go through ColumnText so they are right-aligned, ending
                    // at x 540 and x 580. With the column top at Altura + 10 and 10-point leading,
                    // they sit on the same baseline as the ShowText fields.
                    _ct.SetSimpleColumn(
                        new Phrase(new Chunk(servico.quantidade.ToString(CultureInfo.CurrentCulture),
                            FontFactory.GetFont("Courier", 7, Font.NORMAL))), 0, Altura + 10, 540, 10, 10f,
                        Element.ALIGN_RIGHT);
                    _ct.Go();
                    _ct.SetSimpleColumn(new Phrase(
                            new Chunk(servico.totalLiberado.ToString(CultureInfo.CurrentCulture),
                                FontFactory.GetFont("Courier", 7, Font.NORMAL))), 0, Altura + 10, 580, 10, 10f,
                        Element.ALIGN_RIGHT);
                    _ct.Go();
                }

                // soma adds every service's totalLiberado across all guides, matching the value
                // column.
                soma += item.servicos.Sum(x => x.totalLiberado);
            }


            // Dashes above the value column mark the grand total.
            Altura = Altura - 10;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(550, Altura);
            _cb.ShowText("--------");
            _cb.EndText();

            Altura = Altura - 10;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(15, Altura);
            _cb.ShowText("TOTAL CONSULTAS:");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(130, Altura);
            // qtdeConsulta is the caller's string, printed as given and not counted from the rows
            // listed.
            _cb.ShowText(qtdeConsulta.ToString(CultureInfo.CurrentCulture) + " Guias");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(soma.ToString(CultureInfo.CurrentCulture),
                    FontFactory.GetFont("Courier-Bold", 7, Font.NORMAL))), 0, Altura + 10, 580, 10, 10f,
                Element.ALIGN_RIGHT);
            _ct.Go();
            // Leaves a 15-point gap before the next section. For example, two guides with two
            // services and one service lower Altura by 15 for the headings, 30 for the rows, 10
            // for the dashes, 10 for the total and 15 here, 80 points in all.
            Altura = Altura - 15;
        }

        /// <summary>
        /// Prints the guides grouped one per guide. The guide's first service shares the guide's
        /// row, later services get rows of their own, and each guide ends with a subtotal row.
        /// </summary>
        private void ImprimirSadts(IList<ct_guia> sadts, string quantidade)
        {
            if (!sadts.Any()) return;

            string tipo;
            // The list is non-empty here, so the label depends only on the first guide's isSadt. A
            // mixed list gets one label for all of its guides.
            ct_guia primeiraGuia = sadts.FirstOrDefault();
            if (primeiraGuia != null && primeiraGuia.isSadt())
            {
                tipo = "SADTs";
            }
            else
            {
                tipo = "INTERNAÇÕES";
            }

            _ct.SetSimpleColumn(new Phrase(new Chunk(tipo, FontFactory.GetFont("Courier-Bold", 9, Font.NORMAL))), 0,
                Altura + 10, 595, 10, 15f, Element.ALIGN_CENTER);
            _ct.Go();

            Altura = Altura - 15;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(15, Altura);
            _cb.ShowText("Nº Guia");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(55, Altura);
            _cb.ShowText("Beneficiário");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(250, Altura);
            _cb.ShowText("Procedimento");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(465, Altura);
            _cb.ShowText("Data Serviço");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(520, Altura);
            _cb.ShowText("Quant.");
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(555, Altura);
            _cb.ShowText("Valor.");
            _cb.EndText();

            var somaGuia = 0.0M;
            foreach (var guia in sadts)
            {
                Altura = Altura - 10;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(15, Altura);
                _cb.ShowText(guia.numeroGuia ?? string.Empty);
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(55, Altura);
                _cb.ShowText(guia.carteiraBeneficiario.RemoveMascara() ?? string.Empty);
                _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                _cb.SetTextMatrix(130, Altura);
                _cb.ShowText(guia.nomeBeneficiario.Truncate(28) ?? string.Empty);
                _cb.EndText();
                // i counts services so that only the second and later ones move down. A guide with
                // three services uses three rows plus a subtotal row, 40 points in all. A guide
                // with no services still gets its row and a subtotal of 0.
                var i = 0;
                foreach (var servico in guia.servicos)
                {
                    i = i + 1;
                    if (i > 1)
                    {
                        Altura = Altura - 10;
                    }

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(250, Altura);
                    _cb.ShowText(servico.codigo ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(285, Altura);
                    _cb.ShowText(servico.descricao.Truncate(41) ?? string.Empty);
                    _cb.SetFontAndSize(FontFactory.GetFont("Courier").BaseFont, 7);
                    _cb.SetTextMatrix(465, Altura);
                    _cb.ShowText(servico.dataServico.ToString("dd/MM/yyyy"));
                    _cb.EndText();

                    _ct.SetSimpleColumn(
                        new Phrase(new Chunk(servico.quantidade.ToString(CultureInfo.CurrentCulture),
                            FontFactory.GetFont("Courier", 7, Font.NORMAL))), 0, Altura + 10, 540, 10, 10f,
                        Element.ALIGN_RIGHT);
                    _ct.Go();
                    _ct.SetSimpleColumn(new Phrase(
                            new Chunk(servico.totalLiberado.ToString(CultureInfo.CurrentCulture),
                                FontFactory.GetFont("Courier", 7, Font.NORMAL))), 0, Altura + 10, 580, 10, 10f,
                        Element.ALIGN_RIGHT);
                    _ct.Go();
                }

                Altura = Altura - 10;
                // The subtotal label ends at x 545 and the amount at x 580, the same right edge as
                // the service values.
                _ct.SetSimpleColumn(
                    new Phrase(new Chunk("Total da Guia:", FontFactory.GetFont("Courier-Bold", 7, Font.NORMAL))), 0,
                    Altura + 10, 545, 10, 10f, Element.ALIGN_RIGHT);
                _ct.Go();
                _ct.SetSimpleColumn(new Phrase(
                        new Chunk(guia.servicos.Sum(x => x.totalLiberado).ToString(CultureInfo.CurrentCulture),
                            FontFactory.GetFont("Courier-Bold", 7, Font.NORMAL))), 0, Altura + 10, 580, 10, 10f,
                    Element.ALIGN_RIGHT);
                _ct.Go();

                // The same per-guide sum is added to the grand total, so the total equals the sum
                // of the printed subtotals.
                somaGuia += guia.servicos.Sum(x => x.totalLiberado);
            }

            Altura = Altura - 10;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(550, Altura);
            _cb.ShowText("--------");
            _cb.EndText();

            Altura = Altura - 10;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(15, Altura);
            // tipo is reused, so the line reads TOTAL SADTs: or TOTAL INTERNAÇÕES:.
            _cb.ShowText("TOTAL " + tipo + ":");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Courier-Bold").BaseFont, 7);
            _cb.SetTextMatrix(130, Altura);
            // quantidade is the caller's string, printed as given, just like qtdeConsulta.
            _cb.ShowText(quantidade.ToString(CultureInfo.CurrentCulture) + " Guias");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(somaGuia.ToString(CultureInfo.CurrentCulture),
                    FontFactory.GetFont("Courier-Bold", 7, Font.NORMAL))), 0, Altura + 10, 580, 10, 10f,
                Element.ALIGN_RIGHT);
            _ct.Go();
            // Leaves the same 15-point gap as the consultations block before the next section.
            Altura = Altura - 15;
        }
    }
}
