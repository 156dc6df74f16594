/*
 * Renders an SP/SADT guide as a landscape A4 PDF with iTextSharp, drawing every box, rule and
 * label at absolute coordinates on the writer's direct content. GerarPdf creates the document,
 * splits the requested and executed procedures into pages of five, and calls Report once per page.
 * On the last page Report also appends expense pages through GuiaDespesa. Report and its helpers
 * share a layout cursor kept in fields: _posYInicioAtual is the bottom edge of the current row and
 * _posXFimObjectoAnterior is the right edge of the last box. NovaLinha, NovoHeader and the table
 * methods move that cursor downward in the order they are called. Any exception is caught in
 * GerarPdf, which then returns false with the bytes from PdfUtil.GerarPdf.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.Pdf.Dominio;
using Fenbetec.Dominio.Extensoes;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Convert = System.Convert;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    public class GuiaSpSadtPdf
    {
        /// <summary>
        /// Top of the form area. The first NovaLinha puts the bottom of the first row at 530 - 18 =
        /// 512 points, below the title text drawn between 550 and 578.
        /// </summary>
        int PosYMax = 530;
        /// <summary>
        /// Height in points of every NovoCampo box. Together with Divisor it is also the row step
        /// used by NovaLinha and NovoHeader.
        /// </summary>
        int AlturaTabela = 18;
        /// <summary>
        /// Horizontal gap between boxes in a row. With it, field widths fill the 820-wide bars
        /// exactly: for example, six boxes of 113 and one of 112 plus six gaps of 5 make 820.
        /// </summary>
        int MargemTabela = 5;
        /// <summary>
        /// Height of the gray section bar drawn by NovoHeader.
        /// </summary>
        int AlturaHeader = 7;
        /// <summary>
        /// Vertical gap between stacked elements, so one row step is 3 + 18 = 21 points.
        /// </summary>
        int Divisor = 3;
        /// <summary>
        /// Left X of the first box in each row and of every full-width bar and table. The 820-wide
        /// elements therefore end at 830, inside the rotated A4 width of about 842 points.
        /// </summary>
        int MarginPagina = 10;

        /// <summary>
        /// Right edge of the last box drawn by NovoCampo. A value of 0 means the row is empty, so
        /// the next box starts at MarginPagina. NovaLinha, NovoHeader and the table methods reset
        /// it to 0.
        /// </summary>
        int _posXFimObjectoAnterior;
        /// <summary>
        /// Bottom Y of the current row in PDF user space, where Y grows upward, so moving down the
        /// page means subtracting. A value of 0 means no row exists yet, and NovaLinha then starts
        /// at the top of the page.
        /// </summary>
        int _posYInicioAtual;

        /// <summary>
        /// Document, output buffer, writer, direct content and column helper are all created in
        /// GerarPdf. Every drawing method writes through _cb, so none of them can run before the
        /// document is opened.
        /// </summary>
        Document _doc; 
        MemoryStream _output;
        PdfContentByte _cb; 
        PdfWriter _writer; 
        ColumnText _ct;

        /// <summary>
        /// Count of rows on the current expense page, used by VerificarQuantidadeItens. It is set
        /// back to 0 only when it reaches 38, not at the start of GerarPdf.
        /// </summary>
        int _numeroItens;
        /// <summary>
        /// Baseline Y of the last expense row written. PreencherDespesas lowers it by 11 for each
        /// row, matching the 11-point spacing of the ruled lines in CabecalhoGuiaDespesa.
        /// </summary>
        int _alturaConteudo;

        /// <summary>
        /// Returns true with the finished PDF, or false with an error PDF built from the exception;
        /// pdfByteArray is assigned on both paths, so callers must check the result. equipesSadt
        /// may be null, but guiaSpSadt, its two procedure lists and justificativas must not be,
        /// because they are counted or enumerated directly.
        /// </summary>
        public bool GerarPdf(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, List<JustificativaProcedimento> justificativas, out byte[] pdfByteArray)
        {
            try
            {
                // Landscape A4, about 842 by 595 points. Almost all drawing below uses absolute
                // coordinates, so these margins barely shape the layout.
                _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
                _output = new MemoryStream();
                _writer = PdfWriter.GetInstance(_doc, _output);

                _doc.AddTitle("Guia SP/SADT");
                _doc.AddAuthor("Pelnerex Tecnologia");

                // The document must be open before DirectContent is read and anything is drawn.
                // Close later writes the finished pages into _output.
                _doc.Open();

                _cb = _writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);
                // A Y cursor of 0 makes the first NovaLinha in Report start at the top of the
                // page.
                _posYInicioAtual = 0;

                // A visit whose Convenio is null is rejected by throwing. The catch below turns
                // that into an error PDF and a false result.
                if (guiaSpSadt.AtendimentoClinica != null)
                {
                    if (guiaSpSadt.AtendimentoClinica?.Convenio == null)
                    {
                        throw new Exception("ATENDIMENTO NÃO POSSUI CONVÊNIO");
                    }
                }

                // The team table only counts and enumerates this list. An empty list still draws
                // four blank ruled rows.
                if (equipesSadt == null)
                {
                    equipesSadt = new List<EquipeSadt>();
                }

                // Both tables are paged with the same skip and take, so the page count follows the
                // longer of the two lists.
                int maxItens = guiaSpSadt.ProcedimentosSolicitados.Count;

                if (maxItens < guiaSpSadt.ProcedimentosExecutados.Count)
                {
                    maxItens = guiaSpSadt.ProcedimentosExecutados.Count;
                }

                // Ceiling division by five rows per page: 7 items give 7 / 5 = 1, plus 1 for the
                // remainder of 2, so 2 pages; 10 items give exactly 2. With both lists empty the
                // count is 0 and Report is never called.
                int quantPaginas = maxItens / 5;
                quantPaginas = quantPaginas + (maxItens % 5 != 0 ? 1 : 0);

                for (int page = 1; page <= quantPaginas; page++)
                {
                    // Page 1 skips 0 items, page 2 skips 5 and page 3 skips 10. Each table then
                    // shows its items skip+1 to skip+5 in its own sort order.
                    int skip = (page - 1) * 5;

                    Report(guiaSpSadt, equipesSadt, justificativas, quantPaginas, page, 5, skip);

                    // A new page is opened only between form pages; any expense pages after the
                    // last one are opened by CabecalhoGuiaDespesa. The Y reset makes the next
                    // Report start at the top again.
                    if (page < quantPaginas)
                    {
                        _doc.NewPage();
                        _posYInicioAtual = 0;
                    }
                }

                _doc.Close();

                // Taken after Close, so the buffer holds the complete file.
                pdfByteArray = _output.ToArray();

                return true;
            }
            catch (Exception ex)
            {
                // Every failure ends here: a missing Convenio, a card number that cannot be
                // parsed, or a null reference in the entity graph. The partly built document is
                // abandoned, and the caller gets an error PDF and false.
                pdfByteArray = PdfUtil.GerarPdf(ex);

                return false;
            }
        }

        /// <summary>
        /// Draws one full form page from top to bottom. Each call below moves the shared Y cursor
        /// down from where the previous one left it, so their order is the page layout. take and
        /// skip select this page's slice of both procedure lists, while quantPaginas and pagina
        /// only decide whether the expense pages follow.
        /// </summary>
        void Report(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, List<JustificativaProcedimento> justificativas, int quantPaginas, int pagina, int take, int skip)
        {
            // When the operator has image bytes, the logo is scaled to a quarter of its size and
            // pinned at (10, 540), independent of the layout cursor.
            if (guiaSpSadt.BeneficiarioConvenio?.Convenio?.Imagem?.Length > 0)
            {
                var img = Image.GetInstance(guiaSpSadt.BeneficiarioConvenio.Convenio.Imagem);

                img.ScalePercent(25f);
                img.SetAbsolutePosition(10, 540);

                _doc.Add(img);
            }

            // The title block sits at fixed coordinates above PosYMax, so it never overlaps the
            // first field row, whose top is at 530.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(650, 578);
            _cb.ShowText("2- Nº Guia no Prestador");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(735, 576);
            _cb.ShowText(guiaSpSadt.NumeroGuiaPrestador ?? string.Empty);

            _cb.SetTextMatrix(250, 565);
            _cb.ShowText("GUIA DE SERVIÇO PROFISSIONAL / SERVIÇO AUXILIAR DE");
            _cb.SetTextMatrix(310, 550);
            _cb.ShowText("DIAGNÓSTICO E TERAPIA - SP/SADT");
            _cb.EndText();

            // The cursor is 0 here on every page, so this first row gets its bottom at 512.
            NovaLinha();

            NovoCampo(120, "1 - Registro ANS", guiaSpSadt.ContratadoConvenioSolicitante?.Convenio?.RegistroAns ?? string.Empty);
            NovoCampo(180, "3 - Número da Guia Principal", guiaSpSadt.NumeroGuiaPrincipal ?? "");
            // Next row at 512 - 21 = 491. The four fields that follow take 680 points plus gaps,
            // so this row is shorter than the full width.
            NovaLinha();
            NovoCampo(150, "4 - Data da Autorização", guiaSpSadt.DataAutorizacao?.ToString("d") ?? "");
            NovoCampo(190, "5 - Senha", guiaSpSadt.NumeroGuiaOperadora ?? "");
            
            NovoCampo(150, "6 - Data de Validade da Senha", guiaSpSadt.DataValidade?.ToString("d") ?? "");
            NovoCampo(190, "7 - Número da Guia Atribuído pela Operadora", guiaSpSadt.NumeroGuiaOperadora ?? "");
            NovoHeader("Dados do Beneficiário");

            // Convert.ToInt64 parses the card number, so non-numeric text throws and leads to the
            // error PDF. The format has 17 digit placeholders grouped 1-3-13 with literal spaces:
            // 12345678901234567 becomes 1 234 5678901234567, and 42 is zero-padded to 0 000
            // 0000000000042.
            NovoCampo(200, "8 - Número da Carteira", guiaSpSadt.BeneficiarioConvenio?.NumeroCartao != null ? string.Format("{0:0\\ 000\\ 0000000000000}", Convert.ToInt64(guiaSpSadt.BeneficiarioConvenio?.NumeroCartao)) : string.Empty);
            NovoCampo(110, "9 - Validade da Carteira", guiaSpSadt.BeneficiarioConvenio?.ValidadeCartao?.ToString("d") ?? "");
            // Beneficiario is dereferenced directly, so it must be set; a null here is reported
            // through the error PDF.
            NovoCampo(270, "10 - Nome", guiaSpSadt.Beneficiario.Nome);
            NovoCampo(150, "11 - Cartão Nacional de Saúde", guiaSpSadt.Beneficiario.NumeroCns?? "");
            NovoCampo(70, "12 - Atendimento a  RN", (guiaSpSadt.AtendimentoRn ? "Sim" : "Não"));
            NovoHeader("Dados do Solicitante");
            NovoCampo(165, "13 - Código na Operadora", guiaSpSadt.ContratadoConvenioSolicitante?.CodigoNaOperadora ?? string.Empty);
            // Contratado is dereferenced once ContratadoConvenioSolicitante is non-null, so it
            // must be set in that case.
            NovoCampo(650, "14 - Nome do Contratado", guiaSpSadt.ContratadoConvenioSolicitante?.Contratado.Nome ?? string.Empty);
            NovaLinha();
            NovoCampo(250, "15 - Nome do Profissional Solicitante", guiaSpSadt.ProfissionalSolicitante?.Nome ?? string.Empty);
            NovoCampo(100, "16 - Conselho Profissional", guiaSpSadt.ProfissionalSolicitante?.ConselhoProfissional?.Sigla ?? "");
            NovoCampo(110, "17 - Número no Conselho", guiaSpSadt.ProfissionalSolicitante?.NumeroConselhoProfissional ?? "");
            NovoCampo(50, "18 - UF", guiaSpSadt.ProfissionalSolicitante?.UfConselho?.Sigla ?? "");
            NovoCampo(110, "19 - Código CBO", guiaSpSadt.CboProfissionalSolicitante?.Codigo.ToString() ?? string.Empty);
            // The signature box is filled with the requesting professional's name, the same value
            // as field 15.
            NovoCampo(175, "20 - Assinatura do Profissional Solicitante", guiaSpSadt.ProfissionalSolicitante?.Nome ?? string.Empty);
            NovoHeader("Dados da Solicitação / Procedimentos ou Itens Assistenciais Solicitados");
            // GetDescription supplies the printed text for the enum. DataSolicitacao is formatted
            // with the current culture's short date pattern.
            NovoCampo(80, "21 - Caráter do Atendimento", guiaSpSadt.CaraterAtendimento.GetDescription());
            NovoCampo(100, "22 - Data da Solicitação", guiaSpSadt.DataSolicitacao.ToString("d"));
            NovoCampo(630, "23 - Indicação Clínica", guiaSpSadt.IndicacaoClinica ?? "");
            // Draws the requested-procedures table directly under this field row. No NovoHeader
            // comes before it, so it measures down from the row's bottom edge instead of
            // reclaiming a reserved row.
            ProcedimentosSolicitados(guiaSpSadt, take, skip);
            NovoHeader("Dados do Contratado Executante");
            // The executing contractor comes from the first executed procedure in list order. It
            // is the same on every page, whatever slice that page shows.
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault();
            NovoCampo(150, "29 - Código na Operadora", procedimentoExecutado?.ContratadoConvenioExecutante?.CodigoNaOperadora ?? "");
            // Once ContratadoConvenioExecutante is non-null, Contratado and its Nome are
            // dereferenced, so both must be set.
            NovoCampo(560, "30 - Nome do Contratado", procedimentoExecutado?.ContratadoConvenioExecutante == null ? "" : procedimentoExecutado.ContratadoConvenioExecutante.Contratado.Nome.Truncate(50));
            NovoCampo(100, "31 - Código CNES", procedimentoExecutado?.ContratadoConvenioExecutante != null ? (procedimentoExecutado.ContratadoConvenioExecutante.Contratado.Cnes ?? "") : "");
            NovaLinha();
            NovoCampo(250, "32 - Tipo de Atendimento", guiaSpSadt.TipoAtendimento.GetDescription());
            NovoCampo(170, "33 - Indicação de Acidente (acidente ou doença relacionada)", guiaSpSadt.IndicacaoAcidente.GetDescription());
            NovoCampo(100, "34 - Tipo de Consulta", "");
            NovoCampo(120, "35 - Motivo do Encerramento do Atendimento", "");
            NovoHeader("Dados da Execução / Procedimentos e Exames Realizados");
            // NovoHeader above has already moved the cursor to a field row under the bar. The
            // executed table gives that row back before sizing itself.
            ProcedimentosExecutados(guiaSpSadt, take, skip);
            NovoHeader("Identificação do(s) Profissional(is) Executante(s)");
            // The team is not paged: every page shows the whole list. The table grows past four
            // rows when the list is longer, which pushes the later sections down.
            IdentificacaoProfissionalExecutante(equipesSadt);
            ProcedimentosEmSerie();
            // Observacoes writes its text at fixed coordinates rather than relative to the cursor.
            Observacoes(justificativas);

            // With default section heights this totals row spans Y 34 to 52, and the signature row
            // below spans 13 to 31. All amounts are left blank.
            NovaLinha();

            // Six boxes of 113, one of 112 and six 5-point gaps span exactly 820 points.
            NovoCampo(113, "59 - Total de Procedimentos (R$)", "");
            NovoCampo(113, "60 - Total de Taxas e Aluguéis (R$)", "");
            NovoCampo(113, "61 - Total de Materiais (R$)", "");
            NovoCampo(113, "62 - Total de OPME (R$)", "");
            NovoCampo(113, "63 - Total de Medicamentos (R$)", "");
            NovoCampo(113, "64 - Total de Gases Medicinais (R$)", "");
            NovoCampo(112, "65 - Total Geral (R$)", "");

            NovaLinha();

            // Three 270-point signature boxes plus two gaps also span 820 points.
            NovoCampo(270, "66 - Assinatura do Responsável pela Autorização", "");
            NovoCampo(270, "67 - Assinatura do Beneficiário ou Responsável", "");
            NovoCampo(270, "68 - Assinatura do Contratado", "");

            // The expense pages are added after the last form page, so they appear after it in
            // the document.
            if (pagina == quantPaginas && guiaSpSadt.AtendimentoClinica?.Despesas.Count > 0)
            {
                GuiaDespesa(guiaSpSadt);
            }
        }

        /// <summary>
        /// Draws one labelled box at the current row, then moves the X cursor to the box's right
        /// edge. A 120-wide first box spans X 10 to 130, so a following 180-wide box spans 135 to
        /// 315. The caller must have set the row with NovaLinha or NovoHeader, and boxes never wrap
        /// when a row runs past the page width.
        /// </summary>
        void NovoCampo(int tamanho, string titulo, string valor)
        {
            int posXInicioAtual;

            if (_posXFimObjectoAnterior == 0)
            {
                posXInicioAtual = MarginPagina;
            }
            else
            {
                posXInicioAtual = _posXFimObjectoAnterior + MargemTabela; //x inicio
            }

            // Stroked as an outline only. The box bottom is the row's Y and its top is Y + 18.
            _cb.Rectangle(posXInicioAtual, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();

            _cb.BeginText();
            
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            // A small bold caption near the top of the box and the 7-point value near its bottom,
            // both inside the 18-point height.
            _cb.SetTextMatrix(posXInicioAtual + 3, _posYInicioAtual + 13);
            _cb.ShowText(titulo);

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(posXInicioAtual + 10, _posYInicioAtual + 3);
            _cb.ShowText(valor);
            
            _cb.EndText();

            _posXFimObjectoAnterior = posXInicioAtual + tamanho;
        }

        /// <summary>
        /// Starts a new row. The first call on a page puts its bottom at 512, and later calls step
        /// down 21 points each (512, 491, 470). Resetting X makes the next NovoCampo start at the
        /// margin.
        /// </summary>
        void NovaLinha()
        {
            if (_posYInicioAtual == 0)
            {
                _posYInicioAtual = PosYMax - AlturaTabela; 
            }
            else
            {
                _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela; 
            }

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a full-width gray bar under the current row, then steps the cursor to the next
        /// field row, so fields can follow without NovaLinha. From a row at 491 the bar spans 481
        /// to 488 and the next row's bottom is 481 - 21 = 460. Tables that follow a header add
        /// those 21 points back.
        /// </summary>
        void NovoHeader(string titulo)
        {
            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaHeader; 

            // The fill colour is gray only for the bar and goes back to black so later text is
            // drawn black.
            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, AlturaHeader);
            _cb.Fill();
            _cb.SetColorFill(BaseColor.Black);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(MarginPagina + 3, _posYInicioAtual + 2);
            _cb.ShowText(titulo);
            _cb.EndText();

            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela; 
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a bordered table that always has take rows. The first rows hold this page's slice
        /// of requested procedures, and the rest stay as blank ruled lines.
        /// </summary>
        void ProcedimentosSolicitados(GuiaSpSadt guiaspsadt, int take, int skip)
        {
            // Items are sorted by sequence number before paging, so page 2 (skip 5) shows the
            // sixth to tenth items by sequence. On the last page fewer than take items may come
            // back.
            var procedimentosSolicitados = guiaspsadt.ProcedimentosSolicitados.OrderBy(x => x.ItemSequencialGuiaSpSadt).Skip(skip).Take(take).ToArray();
            // 11 points for the caption line plus 10 per row, so take 5 gives a 61-point table.
            int qtdLinhas = 11 + (10 * take);
            // The table top sits 3 points below the previous row, and the cursor ends at the
            // table's bottom edge.
            _posYInicioAtual = _posYInicioAtual - Divisor - qtdLinhas;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, qtdLinhas);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            // Captions sit 5 points below the table's top edge. Each data row is 10 points lower
            // than the last, with its underline 3 points under its text.
            var posYTxt = _posYInicioAtual + qtdLinhas - 5;
            _cb.SetTextMatrix(20f, posYTxt);
            _cb.ShowText("24 - Tabela");
            _cb.SetTextMatrix(60f, posYTxt);
            _cb.ShowText("25 - Código do Procedimento");
            _cb.SetTextMatrix(145f, posYTxt);
            _cb.ShowText("26 - Descrição");
            _cb.SetTextMatrix(735f, posYTxt);
            _cb.ShowText("27 - Qtde. Solic.");
            _cb.SetTextMatrix(785f, posYTxt);
            _cb.ShowText("28 - Qtde. Aut.");
            _cb.EndText();

            int acrescentar = 0;

            for (int i = 1; i <= take; i++)
            {
                // Rows beyond the slice get null, so only their ruled lines are drawn. With 7
                // items, page 2 fills rows 1 and 2 and leaves rows 3 to 5 blank.
                var procedimentoSolicitado = i > procedimentosSolicitados.Length ? null : procedimentosSolicitados[i - 1];

                acrescentar += 10;

                if (procedimentoSolicitado != null)
                {
                    // Items with a TipoDespesa keep their row and underline but get no text here;
                    // they are listed on the expense pages.
                    if (!procedimentoSolicitado.TipoDespesa.HasValue)
                    {
                        _cb.BeginText();
                        
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 5);
                        _cb.SetTextMatrix(13f, posYTxt - acrescentar);
                        // The sequence number is printed in a smaller font, left of the table-code
                        // column, as a row label.
                        _cb.ShowText(procedimentoSolicitado.ItemSequencialGuiaSpSadt + " -");
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                        _cb.SetTextMatrix(25f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoSolicitado.Procedimento?.TabelaProcedimento.Codigo.ToString() ?? string.Empty);
                        _cb.SetTextMatrix(65f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoSolicitado.Procedimento?.Codigo ?? "");
                        _cb.SetTextMatrix(150f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoSolicitado.Procedimento == null ? "" : procedimentoSolicitado.Procedimento.Descricao.Truncate(187) ?? "");
                        _cb.SetTextMatrix(740f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoSolicitado.QuantidadeSolicitada.ToString(CultureInfo.CurrentCulture));
                        _cb.SetTextMatrix(790f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoSolicitado.QuantidadeAutorizada.ToString(CultureInfo.CurrentCulture));

                        _cb.EndText();
                    }
                }

                // Five gray underline segments, one per column, aligned with the captions; each is
                // stroked on its own.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, posYTxt - acrescentar - 3);
                _cb.LineTo(50f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(60, posYTxt - acrescentar - 3);
                _cb.LineTo(135f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(145, posYTxt - acrescentar - 3);
                _cb.LineTo(725f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(735, posYTxt - acrescentar - 3);
                _cb.LineTo(775f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(785, posYTxt - acrescentar - 3);
                _cb.LineTo(825f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
            }

            // Stroke colour goes back to black for later boxes. X is reset because the next
            // element starts a new row.
            _cb.SetColorStroke(BaseColor.Black);

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Same layout as the requested table, but it first reclaims the field row NovoHeader
        /// reserved, so its top sits 3 points under the section bar.
        /// </summary>
        void ProcedimentosExecutados(GuiaSpSadt guiaspsadt, int take, int skip)
        {
            // Sorting uses the linked requested item's sequence, so ProcedimentoSolicitado must be
            // set on every executed item. The two tables are sliced separately, so a row here
            // lines up with the same row of the requested table when both lists contain the same
            // sequence numbers.
            var procedimentosExecutados = guiaspsadt.ProcedimentosExecutados.OrderBy(x => x.ProcedimentoSolicitado.ItemSequencialGuiaSpSadt).Skip(skip).Take(take).ToArray();
            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;
            int qtdLinhas = 11 + (10 * take);
            _posYInicioAtual = _posYInicioAtual - Divisor - qtdLinhas;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, qtdLinhas);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            var posYTxt = _posYInicioAtual + qtdLinhas - 5;
            _cb.SetTextMatrix(20f, posYTxt);
            _cb.ShowText("36 - Data");
            _cb.SetTextMatrix(70f, posYTxt);
            _cb.ShowText("37 - Hora Inicial");
            _cb.SetTextMatrix(120f, posYTxt);
            _cb.ShowText("38 - Hora Final");
            _cb.SetTextMatrix(170f, posYTxt);
            _cb.ShowText("39 - Tabela");
            _cb.SetTextMatrix(205f, posYTxt);
            _cb.ShowText("40 - Código do Procedimento");
            _cb.SetTextMatrix(285f, posYTxt);
            _cb.ShowText("41 - Descrição");
            _cb.SetTextMatrix(545f, posYTxt);
            _cb.ShowText("42 - Qtde.");
            _cb.SetTextMatrix(580f, posYTxt);
            _cb.ShowText("43 - Via");
            _cb.SetTextMatrix(610f, posYTxt);
            _cb.ShowText("44 - Téc.");
            _cb.SetTextMatrix(640f, posYTxt);
            _cb.ShowText("45 - Fator Red./Acres.");
            _cb.SetTextMatrix(705f, posYTxt);
            _cb.ShowText("46 - Valor Unitário (R$)");
            _cb.SetTextMatrix(770f, posYTxt);
            _cb.ShowText("47 - Valor Total (R$)");
            _cb.EndText();

            int acrescentar = 0;

            for (int i = 1; i <= take; i++)
            {
                var procedimentoExecutado = i > procedimentosExecutados.Length ? null : procedimentosExecutados[i - 1];

                acrescentar += 10;

                if (procedimentoExecutado != null)
                {
                    // Expense-type items leave their row blank here, as in the requested table.
                    if (!procedimentoExecutado.ProcedimentoSolicitado.TipoDespesa.HasValue)
                    {
                        _cb.BeginText();

                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 5);
                        _cb.SetTextMatrix(13f, posYTxt - acrescentar);
                        _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado?.ItemSequencialGuiaSpSadt + " -");
                        _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                        _cb.SetTextMatrix(22f, posYTxt - acrescentar - 1);
                        // In these custom patterns '/' is replaced by the current culture's date
                        // separator, and HH is a 24-hour clock, for example 14:05.
                        _cb.ShowText(procedimentoExecutado.DataExecucaoInicial.ToString("dd/MM/yyyy"));
                        _cb.SetTextMatrix(80f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoExecutado.DataExecucaoInicial.ToString("HH:mm"));
                        _cb.SetTextMatrix(130f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoExecutado.DataExecucaoFinal.ToString("HH:mm"));
                        _cb.SetTextMatrix(180f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.Procedimento?.TabelaProcedimento.Codigo.ToString() ?? string.Empty);
                        _cb.SetTextMatrix(220f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.Procedimento?.Codigo ?? string.Empty);
                        _cb.SetTextMatrix(290f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.Procedimento?.Descricao.Truncate(70) ?? string.Empty);
                        _cb.SetTextMatrix(555f, posYTxt - acrescentar - 1);
                        _cb.ShowText(procedimentoExecutado.QuantidadeExecutada.ToString(CultureInfo.CurrentCulture));

                        _cb.EndText();
                    }
                }

                // The first five column underlines are stroked one by one. The remaining seven
                // segments build one path that is stroked once at the end of the row.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20f, posYTxt - acrescentar - 3);
                _cb.LineTo(60f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(70f, posYTxt - acrescentar - 3);
                _cb.LineTo(110f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(120f, posYTxt - acrescentar - 3);
                _cb.LineTo(160f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(170f, posYTxt - acrescentar - 3);
                _cb.LineTo(195f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(205f, posYTxt - acrescentar - 3);
                _cb.LineTo(275f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(285f, posYTxt - acrescentar - 3);
                _cb.LineTo(535f, posYTxt - acrescentar - 3);
                _cb.MoveTo(545f, posYTxt - acrescentar - 3);
                _cb.LineTo(570f, posYTxt - acrescentar - 3);
                _cb.MoveTo(580f, posYTxt - acrescentar - 3);
                _cb.LineTo(600f, posYTxt - acrescentar - 3);
                _cb.MoveTo(610f, posYTxt - acrescentar - 3);
                _cb.LineTo(630f, posYTxt - acrescentar - 3);
                _cb.MoveTo(640f, posYTxt - acrescentar - 3);
                _cb.LineTo(695f, posYTxt - acrescentar - 3);
                _cb.MoveTo(705f, posYTxt - acrescentar - 3);
                _cb.LineTo(760f, posYTxt - acrescentar - 3);
                _cb.MoveTo(770f, posYTxt - acrescentar - 3);
                _cb.LineTo(825f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
            }

            _cb.SetColorStroke(BaseColor.Black);
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws the team table with one row per member, sorted by participation degree, and never
        /// fewer than four rows.
        /// </summary>
        void IdentificacaoProfissionalExecutante(IReadOnlyCollection<EquipeSadt> equipesSadt)
        {
            // Reclaims the field row reserved by the preceding NovoHeader, as the executed table
            // does.
            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;

            int qtdEquipe = equipesSadt.Count;

            // Fewer than four members still reserve four rows. Six members give a table 11 + 60 =
            // 71 points high.
            if (qtdEquipe <= 4)
            {
                qtdEquipe = 4;
            }

            int qtdLinhas = 11 + (10 * qtdEquipe);
            _posYInicioAtual = _posYInicioAtual - Divisor - qtdLinhas;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, qtdLinhas);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            var posYTxt = _posYInicioAtual + qtdLinhas - 5;
            _cb.SetTextMatrix(13, posYTxt);
            _cb.ShowText("48 - Seq. Ref.");
            _cb.SetTextMatrix(58, posYTxt);
            _cb.ShowText("49 - Grau Part.");
            _cb.SetTextMatrix(108, posYTxt);
            _cb.ShowText("50 - Código na Operadora / CPF");
            _cb.SetTextMatrix(213, posYTxt);
            _cb.ShowText("51 - Nome do Profissional");
            _cb.SetTextMatrix(550, posYTxt);
            _cb.ShowText("52 - Conselho Profissional");
            _cb.SetTextMatrix(640, posYTxt);
            _cb.ShowText("53 - Número no Conselho");
            _cb.SetTextMatrix(740, posYTxt);
            _cb.ShowText("54 - UF");
            _cb.SetTextMatrix(770, posYTxt);
            _cb.ShowText("55 - Código CBO");
            _cb.EndText();

            int acrescentar = 0;

            // Rows are ordered by the numeric value of GrauParticipacao, and that number is also
            // printed in the second column.
            foreach (var equipe in equipesSadt.OrderBy(x => x.GrauParticipacao))
            {
                acrescentar += 10;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);

                _cb.SetTextMatrix(20, posYTxt - acrescentar - 1);
                // Each member needs an executed procedure with its requested item, a professional
                // with council and UF, and a CBO. All of these are dereferenced directly, so a
                // missing one throws into GerarPdf's catch.
                _cb.ShowText(equipe.ProcedimentoExecutado.ProcedimentoSolicitado.ItemSequencialGuiaSpSadt.ToString());
                _cb.SetTextMatrix(70, posYTxt - acrescentar - 1);
                _cb.ShowText(((int)equipe.GrauParticipacao).ToString());
                _cb.SetTextMatrix(130, posYTxt - acrescentar - 1);
                _cb.ShowText(equipe.Profissional.Cpf);
                _cb.SetTextMatrix(220, posYTxt - acrescentar - 1);
                _cb.ShowText(equipe.Profissional.Nome);
                _cb.SetTextMatrix(570, posYTxt - acrescentar - 1);
                _cb.ShowText(equipe.Profissional.ConselhoProfissional.Sigla);
                _cb.SetTextMatrix(660, posYTxt - acrescentar - 1);
                _cb.ShowText(equipe.Profissional.NumeroConselhoProfissional);
                _cb.SetTextMatrix(745, posYTxt - acrescentar - 1);
                _cb.ShowText(equipe.Profissional.UfConselho.Sigla);
                _cb.SetTextMatrix(780, posYTxt - acrescentar - 1);
                _cb.ShowText(equipe.Cbo.Codigo.ToString());
                _cb.EndText();

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(13f, posYTxt - acrescentar - 3);
                _cb.LineTo(48f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(58f, posYTxt - acrescentar - 3);
                _cb.LineTo(98f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(108f, posYTxt - acrescentar - 3);
                _cb.LineTo(203f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(213f, posYTxt - acrescentar - 3);
                _cb.LineTo(547f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(550f, posYTxt - acrescentar - 3);
                _cb.LineTo(630f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(640f, posYTxt - acrescentar - 3);
                _cb.LineTo(730f, posYTxt - acrescentar - 3);
                _cb.MoveTo(740f, posYTxt - acrescentar - 3);
                _cb.LineTo(760f, posYTxt - acrescentar - 3);
                _cb.MoveTo(770f, posYTxt - acrescentar - 3);
                _cb.LineTo(825f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            // Pads the table with blank ruled rows from Count + 1 up to four. With four or more
            // members this loop does not run.
            for (int i = equipesSadt.Count + 1; i <= qtdEquipe; i++)
            {
                acrescentar += 10;

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(13f, posYTxt - acrescentar - 3);
                _cb.LineTo(48f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(58f, posYTxt - acrescentar - 3);
                _cb.LineTo(98f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(108f, posYTxt - acrescentar - 3);
                _cb.LineTo(203f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(213f, posYTxt - acrescentar - 3);
                _cb.LineTo(547f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(550f, posYTxt - acrescentar - 3);
                _cb.LineTo(630f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();

                _cb.MoveTo(640f, posYTxt - acrescentar - 3);
                _cb.LineTo(730f, posYTxt - acrescentar - 3);
                _cb.MoveTo(740f, posYTxt - acrescentar - 3);
                _cb.LineTo(760f, posYTxt - acrescentar - 3);
                _cb.MoveTo(770f, posYTxt - acrescentar - 3);
                _cb.LineTo(825f, posYTxt - acrescentar - 3);
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a 31-point box with two rows of five numbered columns, each holding a date line
        /// and a signature line. Row 1 is numbered 1, 3, 5, 7, 9 and row 2 is 2, 4, 6, 8, 10. The
        /// columns are 165 points apart, starting at X 13, 178, 343, 508 and 673.
        /// </summary>
        void ProcedimentosEmSerie()
        {
            // Steps down 3 + 41 - 10 = 34 points, so the 31-point box starts 3 points under the
            // team table's bottom edge.
            _posYInicioAtual = _posYInicioAtual - Divisor - 41 + 10;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, 31);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            var posYTxt = _posYInicioAtual + 31 - 5;
            _cb.SetTextMatrix(13, posYTxt);
            _cb.ShowText("56 - Data de realização de Procedimento em série   57 - Assinatura do Beneficiário ou Responsável");
            _cb.EndText();

            int alturaDivisoria = 0;

            // alturaDivisoria places each of the two rows 10 points lower under the caption.
            for (int l = 1; l <= 2; l++)
            {
                alturaDivisoria += 10;

                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 5);
                _cb.SetColorStroke(BaseColor.Gray);

                int acrescentar = 0;

                for (int col = 1; col <= 5; col++)
                {
                    // The label starts at the row index and grows by 2 per column, which gives the
                    // odd and even numbering. X starts at 13 and moves 165 points per column.
                    if (col == 1)
                    {
                        acrescentar = l;
                        _posXFimObjectoAnterior = 13;
                    }
                    else
                    {
                        // Strokes the previous column's two segments before this column starts.
                        _cb.ClosePathStroke();
                        acrescentar = acrescentar + 2;
                        _posXFimObjectoAnterior = _posXFimObjectoAnterior + 165;
                    }

                    _cb.BeginText();
                    // Only label 10 has two digits, so it moves 2 points left.
                    _cb.SetTextMatrix(_posXFimObjectoAnterior - (acrescentar == 10 ? 2 : 0), posYTxt - alturaDivisoria - 1);
                    _cb.ShowText(acrescentar + " - ");
                    _cb.EndText();
                    // Each column gets a short date line (X+10 to X+58) and a longer signature
                    // line (X+68 to X+150). The last column ends at 673 + 150 = 823.
                    _cb.MoveTo(_posXFimObjectoAnterior+10, posYTxt - alturaDivisoria - 3);
                    _cb.LineTo(_posXFimObjectoAnterior+58, posYTxt - alturaDivisoria - 3);

                    _cb.MoveTo(_posXFimObjectoAnterior + 68, posYTxt - alturaDivisoria - 3);
                    _cb.LineTo(_posXFimObjectoAnterior + 150, posYTxt - alturaDivisoria - 3);
                }

                // Each column's segments are stroked before the next column; the last column's
                // segments are stroked here. The outer loop of
                // ProcedimentosEmSerie also reuses the X cursor, so it is reset to 0 afterwards
                // for NovoCampo.
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a white-filled, outlined 31-point box and writes the caption followed by all
        /// justifications as one justified paragraph.
        /// </summary>
        void Observacoes(List<JustificativaProcedimento> justificativas)
        {
            // The box top sits 3 points under the series grid.
            _posYInicioAtual = _posYInicioAtual - Divisor - 31;
            _cb.SetColorFill(BaseColor.White);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, 31);
            // The white fill covers anything drawn earlier in that area; the fill colour then goes
            // back to black for the text.
            _cb.ClosePathFillStroke();
            _cb.SetColorFill(BaseColor.Black);

            string justificativaCompleta = string.Empty;
            
            // Each item adds its procedure code, " - ", its full justification and a period, with
            // nothing between items (for example "A1 - first.B2 - second."). An empty list leaves
            // only the caption. Procedimento must be set on every item.
            foreach (var item in justificativas)
            {
                justificativaCompleta += item.ProcedimentoSolicitado.Procedimento.Codigo + " - " + item.ReturnJustificativaCompleta()+ ".";
            }

            Phrase phrase = new Phrase();
            Chunk titulo = new Chunk("58 – Observação / Justificativa ", FontFactory.GetFont("Helvetica-Bold", 5));
            // The justification text is lower-cased with the current culture.
            Chunk texto = new Chunk(justificativaCompleta.ToLower(), FontFactory.GetFont("Helvetica", 6, iTextSharp.text.Font.NORMAL));
            phrase.Add(titulo);
            phrase.Add(texto);

            // The text area is fixed at X 15 to 820 and Y 55 to 86 with 7-point leading. With
            // default section heights (five table rows, up to four team members) the box above
            // also spans 55 to 86. Go writes as much of the phrase as fits in that area.
            _ct.SetSimpleColumn(phrase, 15, 86, 820, 55, 7, Element.ALIGN_JUSTIFIED);
            _ct.Go();
        }

        /// <summary>
        /// Appends the expense guide: a header page with 38 ruled lines, one line per executed
        /// procedure that has a TipoDespesa, extra pages as lines run out, and the totals footer on
        /// the last expense page.
        /// </summary>
        void GuiaDespesa(GuiaSpSadt guiaSpSadt)
        {
            CabecalhoGuiaDespesa(guiaSpSadt);

            PreencherDespesas(guiaSpSadt);

            RodapeGuiaDespesa();
        }

        /// <summary>
        /// Starts a new page and draws the expense frame. It is also called from
        /// VerificarQuantidadeItens when a page is full, and it always leaves the cursor at the
        /// caption line (462) that PreencherDespesas measures from.
        /// </summary>
        void CabecalhoGuiaDespesa(GuiaSpSadt guiaSpSadt)
        {
            _doc.NewPage();

            // The line width is set again for the new page.
            _cb.SetLineWidth(0.5f);

            if (guiaSpSadt.BeneficiarioConvenio?.Convenio?.Imagem?.Length > 0)
            {
                var img = Image.GetInstance(guiaSpSadt.BeneficiarioConvenio.Convenio.Imagem);
                
                img.ScalePercent(25f);
                img.SetAbsolutePosition(10, 540);
                
                _doc.Add(img);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(650, 578);
            _cb.ShowText("2- Nº Guia no Prestador");

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(735, 576);
            _cb.ShowText(guiaSpSadt.NumeroGuiaPrestador.Truncate(14) ?? string.Empty);

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(325, 565);
            _cb.ShowText("GUIA DE OUTRAS DESPESAS");
            _cb.EndText();

            // Resetting Y makes NovaLinha start at 512 again on this page.
            _posYInicioAtual = 0;
            NovaLinha();
            NovoCampo(120, "1 - Registro ANS", guiaSpSadt.ContratadoConvenioSolicitante?.Convenio?.RegistroAns ?? string.Empty);
            NovoCampo(180, "2 - Número da Guia Principal", guiaSpSadt.NumeroGuiaPrincipal ?? "");
            NovoHeader("Dados do Contratado Executante");
            var procedimentoExecutado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault();
            NovoCampo(150, "3 - Código na Operadora", procedimentoExecutado?.ContratadoConvenioExecutante?.CodigoNaOperadora ?? "");
            NovoCampo(560, "4 - Nome do Contratado", procedimentoExecutado?.ContratadoConvenioExecutante == null ? "" : procedimentoExecutado.ContratadoConvenioExecutante.Contratado.Nome);
            NovoCampo(100, "5 - Código CNES", procedimentoExecutado?.ContratadoConvenioExecutante != null ? (procedimentoExecutado.ContratadoConvenioExecutante.Contratado.Cnes.Truncate(24) ?? "") : "");
            NovoHeader("Código de Despesas Realizadas CD = 1-Gases Medicinais  2-Medicamentos  3-Materiais  5-Diárias  7-Taxas e aluguéis  8-OPME");

            // NovoHeader left the cursor at a row bottom of 450, with its bar spanning 471 to 478.
            // Moving up 12 to 462 puts the column captions just under that bar.
            _posYInicioAtual = _posYInicioAtual + 12;

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(15, _posYInicioAtual);
            _cb.ShowText("6-CD"); 
            _cb.SetTextMatrix(40, _posYInicioAtual);
            _cb.ShowText("7-Data");
            _cb.SetTextMatrix(85, _posYInicioAtual);
            _cb.ShowText("8-Hora Inicial");
            _cb.SetTextMatrix(125, _posYInicioAtual);
            _cb.ShowText("9-Hora Final"); 
            _cb.SetTextMatrix(160, _posYInicioAtual);
            _cb.ShowText("10-Tabela");
            _cb.SetTextMatrix(190, _posYInicioAtual);
            _cb.ShowText("11-Código do Item");
            _cb.SetTextMatrix(240, _posYInicioAtual);
            _cb.ShowText("12-Qtde.");
            _cb.SetTextMatrix(265, _posYInicioAtual);
            _cb.ShowText("13-% Red. / Acresc.");
            _cb.SetTextMatrix(315, _posYInicioAtual);
            _cb.ShowText("14-Valor Unitário R$");
            _cb.SetTextMatrix(365, _posYInicioAtual);
            _cb.ShowText("15-Valor Total - R$");
            _cb.SetTextMatrix(415, _posYInicioAtual);
            _cb.ShowText("16-Descrição");
            _cb.EndText();

            // Ruled lines start 3 points under the captions and are 11 points apart: the first at
            // 448, the 38th at 459 - 38 × 11 = 41.
            int alturaInicial = _posYInicioAtual-3;

            // l runs from 0 to 37, giving 38 lines, the same count at which
            // VerificarQuantidadeItens starts a new page.
            for (int l = 0; l <= 37; l++)
            {
                alturaInicial = alturaInicial - 11;

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(15, alturaInicial);
                _cb.LineTo(30f, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(40, alturaInicial);
                _cb.LineTo(75f, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(85, alturaInicial);
                _cb.LineTo(115, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(125, alturaInicial);
                _cb.LineTo(150, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(160, alturaInicial);
                _cb.LineTo(180, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(190, alturaInicial);
                _cb.LineTo(230, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(240, alturaInicial);
                _cb.LineTo(255, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(265, alturaInicial);
                _cb.LineTo(305, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(315, alturaInicial);
                _cb.LineTo(355, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(365, alturaInicial);
                _cb.LineTo(405, alturaInicial);
                _cb.ClosePathStroke();

                _cb.MoveTo(415, alturaInicial);
                _cb.LineTo(825, alturaInicial);
                _cb.ClosePathStroke();
            }

            _cb.SetColorStroke(BaseColor.Black);
            // The outer frame spans Y 35 to 468, enclosing the captions and all 38 lines and
            // leaving room below for the footer at Y 13.
            _cb.Rectangle(MarginPagina, 35, 820, 433);
            _cb.Stroke();
        }

        /// <summary>
        /// Writes one line per executed procedure whose requested item has a TipoDespesa, in list
        /// order. Each step goes down 11 points, so each baseline sits 3 points above a ruled line;
        /// the first text is at 451, over the line at 448.
        /// </summary>
        void PreencherDespesas(GuiaSpSadt guiaSpSadt)
        {
            _alturaConteudo = _posYInicioAtual;

            foreach (var procedimentoExecutado in guiaSpSadt.ProcedimentosExecutados)
            {
                if (procedimentoExecutado.ProcedimentoSolicitado.TipoDespesa.HasValue)
                {
                    // The check runs before the row is placed. When the page is full, the footer
                    // and a new page are drawn first, and this row becomes the first line of that
                    // page.
                    VerificarQuantidadeItens(guiaSpSadt);

                    _alturaConteudo -= 11;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                    _cb.SetTextMatrix(15, _alturaConteudo);
                    // The CD column shows the value RetornaValue gives for the expense type.
                    _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.TipoDespesa.RetornaValue().ToString());
                    _cb.SetTextMatrix(40, _alturaConteudo);
                    // The date column uses DataExecucaoFinal in the culture's short date pattern.
                    // The two time columns use the short time pattern.
                    _cb.ShowText(procedimentoExecutado.DataExecucaoFinal.ToString("d"));
                    _cb.SetTextMatrix(85, _alturaConteudo);
                    _cb.ShowText(procedimentoExecutado.DataExecucaoInicial.ToString("t"));
                    _cb.SetTextMatrix(125, _alturaConteudo);
                    _cb.ShowText(procedimentoExecutado.DataExecucaoFinal.ToString("t"));
                    _cb.SetTextMatrix(160, _alturaConteudo);
                    _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.Procedimento?.TabelaProcedimento.Codigo.ToString("D") ?? string.Empty);
                    _cb.SetTextMatrix(190, _alturaConteudo);
                    _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.Procedimento?.Codigo ?? string.Empty);
                    _cb.SetTextMatrix(240, _alturaConteudo);
                    // "N" uses the current culture's group and decimal separators and its default
                    // number of decimals.
                    _cb.ShowText(procedimentoExecutado.QuantidadeExecutada.ToString("N"));
                    _cb.SetTextMatrix(315, _alturaConteudo);
                    // The unit value and total value columns are left empty.
                    _cb.ShowText(string.Empty);
                    _cb.SetTextMatrix(365, _alturaConteudo);
                    _cb.ShowText(string.Empty); //Valor total
                    _cb.SetTextMatrix(415, _alturaConteudo);
                    _cb.ShowText(procedimentoExecutado.ProcedimentoSolicitado.Procedimento?.Descricao.Truncate(35) ?? string.Empty);
                    _cb.EndText();
                }
            }
        }

        /// <summary>
        /// Draws seven total boxes on a row pinned at Y 13, under the frame, which starts at 35. It
        /// relies on the X cursor being 0, which the last NovoHeader in CabecalhoGuiaDespesa leaves
        /// behind. The seven 113-point boxes plus gaps end at X 831.
        /// </summary>
        void RodapeGuiaDespesa()
        {
            // NovaLinha is bypassed so the footer sits at the bottom of the page whatever the
            // cursor was.
            _posYInicioAtual = 13;
            NovoCampo(113, "17 - Total Gases Medicinais R$", "");
            NovoCampo(113, "18 - Total Medicamentos R$", "");
            NovoCampo(113, "19 - Total Materiais R$", "");
            NovoCampo(113, "20 - Total Diárias R$", "");
            NovoCampo(113, "21 - Total Taxas e Aluguéis R$", "");
            NovoCampo(113, "22 - Total OPME R$", "");
            NovoCampo(113, "23 - Total Geral R$", "");
        }

        /// <summary>
        /// Counts expense rows; when the count reaches 38 it closes the current page with its
        /// footer and opens a new one. The count is tested before drawing and then reset to 0.
        /// Starting from 0, the first expense page gets items 1 to 37; item 38 starts page 2, which
        /// then holds items 38 to 75.
        /// </summary>
        void VerificarQuantidadeItens(GuiaSpSadt guiaSpSadt)
        {
            _numeroItens++;

            if (_numeroItens >= 38)
            {
                _numeroItens = 0;
                // Measures the next row from the caption line, 462. CabecalhoGuiaDespesa
                // recomputes the same value on the new page, so setting it before that page is
                // drawn gives the same result.
                _alturaConteudo = _posYInicioAtual;

                RodapeGuiaDespesa();
                CabecalhoGuiaDespesa(guiaSpSadt);
            }
        }
    }
}
