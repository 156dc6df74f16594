/*
 * Draws an SP/SADT guide form onto landscape A4 pages with iTextSharp and returns the PDF as a
 * byte array; when the attendance carries expenses, an expenses form is added as well. GerarPdf
 * splits the requested and executed procedures into slices of five and calls Report once per
 * slice. Report lays each sheet out top to bottom by calling field, row, header and table helpers
 * in a fixed order. Every helper shares two cursor fields, the current row's bottom y and the last
 * box's right x, and moves or resets them so the next helper knows where to draw, which makes the
 * call order the layout. The expense form is built by GuiaDespesa from a header, rows that open
 * further sheets through VerificarQuantidadeItens, and a footer. Any exception during generation
 * is turned into fallback PDF bytes and a false result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Entities;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.Clinic.Pdf.Util;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    /// <summary>
    /// All drawing goes straight to the page's direct content at absolute coordinates in points,
    /// with the origin at the bottom-left corner, so every position is computed by hand and smaller
    /// y values are lower on the page.
    /// </summary>
    public class GuiaSpSadtPdf
    {
        /// <summary>
        /// Bottom edge of the first row. The landscape A4 page is about 842 by 595 points, and the
        /// space above 530 holds the logo at y 540 and the title text between y 550 and 578.
        /// </summary>
        private int PosYMax = 530;
        /// <summary>
        /// Height of each labelled field box; together with Divisor it is also the 21-point step
        /// between stacked rows.
        /// </summary>
        private int AlturaTabela = 18;
        /// <summary>
        /// Horizontal gap NovoCampo leaves between neighbouring boxes in one row.
        /// </summary>
        private int MargemTabela = 5;
        /// <summary>
        /// Right edge of the last box drawn in the current row. Zero tells NovoCampo to start at
        /// the left margin, so every method that changes rows resets it.
        /// </summary>
        private int _posXFimObjectoAnterior;
        /// <summary>
        /// Bottom y of the current row, used by all drawing methods as a cursor that moves down the
        /// page. Zero means top of page, and NovaLinha turns it into 512 (530 − 18).
        /// </summary>
        private int _posYInicioAtual;
        /// <summary>
        /// _doc, _output and _cb are created anew in each GerarPdf call and used by every private
        /// method, so those methods can only run inside that call.
        /// </summary>
        private Document _doc;
        private MemoryStream _output;
        private PdfContentByte _cb;
        /// <summary>
        /// Height of the grey section bars drawn by NovoHeader.
        /// </summary>
        private int AlturaHeader = 7;
        /// <summary>
        /// Vertical gap left between stacked blocks.
        /// </summary>
        private int Divisor = 3;
        /// <summary>
        /// Left x of all rows, bars and tables; the bars and tables are 820 points wide and
        /// therefore end at x 830.
        /// </summary>
        private int MarginPagina = 10;

        /// <summary>
        /// Builds the whole guide into memory. Layout state lives in instance fields, so one
        /// instance must run a single call at a time; the expense row counter restarts each time
        /// an expenses section is filled.
        /// </summary>
        public bool GerarPdf(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, byte[] logoConvenio,
            out byte[] pdfByteArray)
        {
            // Any exception from here on, including the missing-agreement check and the
            // card-number parse, ends in the catch block instead of reaching the caller.
            try
            {
                // Landscape A4; every hard-coded coordinate below assumes this page size.
                _doc = new Document(PageSize.A4.Rotate(), 30f, 30f, 50f, 30f);
                _output = new MemoryStream();

                // The writer sends the document into _output, which is read only after Close so
                // the bytes form a complete PDF.
                var writer = PdfWriter.GetInstance(_doc, _output);

                _doc.AddTitle("Guia SP/SADT");
                _doc.AddAuthor("Pelnerex Tecnologia");

                // The document must be open before DirectContent is used for drawing.
                _doc.Open();

                _cb = writer.DirectContent;
                // Thin strokes for every box and rule line. The expense sheet sets the width again
                // after its own NewPage.
                _cb.SetLineWidth(0.5f);

                // Start at the top-of-page value so the first NovaLinha places row one at 512.
                _posYInicioAtual = 0;

                // An attendance without an agreement aborts generation. A guide with no attendance
                // passes this check, and then no expense sheet is drawn.
                if (guiaSpSadt.Atendimento != null)
                    if (guiaSpSadt.Atendimento?.Convenio == null)
                        throw new Exception("ATENDIMENTO NÃO POSSUI CONVÊNIO");

                // A null team list is treated as empty, so the executing-professionals table still
                // prints its four blank rows.
                if (equipesSadt == null)
                    equipesSadt = new List<EquipeSadt>();
                // The page count follows the longer of the requested and executed lists, because
                // each sheet shows the same five-item slice of both.
                var qtdItens = guiaSpSadt.ProcedimentosSolicitados.Count;
                if (qtdItens < guiaSpSadt.ProcedimentosExecutados.Count)
                    qtdItens = guiaSpSadt.ProcedimentosExecutados.Count;

                // Ceiling division by five. For example, 12 items give 12 / 5 = 2 full pages plus
                // one page for the remainder of 2, so 3 pages with skip values 0, 5 and 10. With
                // no items the count is 0 and no sheet is drawn.
                var qtdPaginas = qtdItens / 5;

                qtdPaginas += qtdItens % 5 == 0 ? 0 : 1;
                for (var i = 1; i <= qtdPaginas; i++)
                {
                    var skip = (i - 1) * 5;
                    // Each call draws one full SP/SADT sheet for items skip to skip + 4. When the
                    // attendance has expenses, the expense sheets follow, so they come after every
                    // SP/SADT page.
                    Report(guiaSpSadt, equipesSadt, logoConvenio, qtdPaginas, i, 5, skip);

                    // A new page is started only between sheets, and the cursor is then put back
                    // to the top-of-page value.
                    if (i >= qtdPaginas) continue;

                    _doc.NewPage();
                    _posYInicioAtual = 0;
                }

                _doc.Close();
                // ToArray still works if closing the document also closed the MemoryStream.
                pdfByteArray = _output.ToArray();

                return true;
            }
            catch (Exception ex)
            {
                // On failure the caller still gets PDF bytes, built by PdfUtil.GerarPdf from the
                // exception, and the false result tells it that generation did not succeed.
                pdfByteArray = PdfUtil.GerarPdf(ex);
                return false;
            }
        }

        /// <summary>
        /// Draws one SP/SADT sheet from top to bottom. Each block moves _posYInicioAtual down, so
        /// the order of calls below is the layout order. Only the requested and executed procedure
        /// tables are limited to take items starting at skip; the header data, the team and the
        /// expenses repeat in full on every sheet.
        /// </summary>
        private void Report(GuiaSpSadt guiaSpSadt, List<EquipeSadt> equipesSadt, byte[] logoConvenio, int quantPaginas,
            int pagina, int take, int skip)
        {
            #region Dados de SADT

            // An empty logo array draws no logo. Otherwise the image is scaled to a quarter of its
            // size and pinned near the top-left corner.
            if (logoConvenio.Length != 0)
            {
                var logo = Image.GetInstance(logoConvenio);
                logo.ScalePercent(25f);
                logo.SetAbsolutePosition(10f, 540f);
                _doc.Add(logo);
            }

            // The title and the guide number are placed at fixed points above PosYMax, outside the
            // row cursor.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7f);
            _cb.SetTextMatrix(650f, 578f);
            _cb.ShowText("2- Nº Guia no Prestador");
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12f);
            _cb.SetTextMatrix(735f, 576f);
            _cb.ShowText(guiaSpSadt.NumeroGuiaPrestador ?? string.Empty);
            _cb.SetTextMatrix(250f, 565f);
            _cb.ShowText("GUIA DE SERVIÇO PROFISSIONAL / SERVIÇO AUXILIAR DE");
            _cb.SetTextMatrix(310f, 550f);
            _cb.ShowText("DIAGNÓSTICO E TERAPIA - SP/SADT");
            _cb.EndText();

            // From the top-of-page value this puts the first row at y 512.
            NovaLinha();

            // Fields 1 and 3 take 120 + 5 + 180 points of this row. NovoCampo never wraps, so the
            // widths in a row must fit within the 820-point width.
            NovoCampo(120, "1 - Registro ANS",
                guiaSpSadt.ContratadoConvenioSolicitante?.Convenio?.RegistroAns ?? string.Empty);
            NovoCampo(180, "3 - Número da Guia Principal", guiaSpSadt.NumeroGuiaPrincipal ?? "");
            NovaLinha();

            // Nullable dates use the current culture's short date pattern and print empty when
            // null.
            NovoCampo(150, "4 - Data da Autorização", guiaSpSadt.DataAutorizacao?.ToString("d") ?? "");
            NovoCampo(190, "5 - Senha", guiaSpSadt.NumeroGuiaOperadora ?? "");
            NovoCampo(150, "6 - Data de Validade da Senha", guiaSpSadt.DataValidade?.ToString("d") ?? "");
            NovoCampo(190, "7 - Número da Guia Atribuído pela Operadora", guiaSpSadt.NumeroGuiaOperadora ?? "");

            // NovoHeader draws the bar and also moves to the next row, so no NovaLinha is needed
            // after it.
            NovoHeader("Dados do Beneficiário");

            // Parses the card number as a 64-bit integer and groups it as 1, 3 and 13 digits,
            // padded with leading zeros. For example, 12345 prints as "0 000 0000000012345". Text
            // that is not a plain number makes Convert.ToInt64 throw, and GerarPdf turns that into
            // its error result.
            NovoCampo(200, "8 - Número da Carteira",
                !string.IsNullOrWhiteSpace(guiaSpSadt.BeneficiarioConvenio?.NumeroCartao)
                    ? string.Format("{0:0\\ 000\\ 0000000000000}",
                        Convert.ToInt64(guiaSpSadt.BeneficiarioConvenio?.NumeroCartao))
                    : string.Empty);
            NovoCampo(110, "9 - Validade da Carteira",
                guiaSpSadt.BeneficiarioConvenio?.ValidadeCartao?.ToString("d") ?? "");
            NovoCampo(270, "10 - Nome", guiaSpSadt.Beneficiario.Nome);
            NovoCampo(150, "11 - Cartão Nacional de Saúde", guiaSpSadt.Beneficiario.NumeroCns ?? "");
            // The flag prints as Sim or Não.
            NovoCampo(70, "12 - Atendimento a  RN", guiaSpSadt.AtendimentoRn ? "Sim" : "Não");

            NovoHeader("Dados do Solicitante");

            NovoCampo(165, "13 - Código na Operadora",
                guiaSpSadt.ContratadoConvenioSolicitante?.CodigoNaOperadora ?? string.Empty);
            // The box is 650 wide, so the row totals 165 + 5 + 650 = 820, the full table width.
            NovoCampo(650, "14 - Nome do Contratado",
                guiaSpSadt.ContratadoConvenioSolicitante?.Contratado.Nome ?? string.Empty);
            NovaLinha();

            NovoCampo(250, "15 - Nome do Profissional Solicitante", guiaSpSadt.ProfissionalCboSolicitante.Profissional.Nome);
            NovoCampo(100, "16 - Conselho Profissional", guiaSpSadt.ProfissionalCboSolicitante.Profissional.ConselhoProfissional?.Sigla ?? "");
            NovoCampo(110, "17 - Número no Conselho", guiaSpSadt.ProfissionalCboSolicitante.Profissional.NumeroConselhoProfissional ?? "");
            NovoCampo(50, "18 - UF", guiaSpSadt.ProfissionalCboSolicitante.Profissional.UfConselho?.Sigla ?? "");
            NovoCampo(110, "19 - Código CBO", guiaSpSadt.ProfissionalCboSolicitante.Cbo.Codigo.ToString());
            NovoCampo(175, "20 - Assinatura do Profissional Solicitante", guiaSpSadt.ProfissionalCboSolicitante.Profissional.Nome);

            NovoHeader("Dados da Solicitação / Procedimentos ou Itens Assistenciais Solicitados");

            // The request date is not nullable and is formatted directly.
            NovoCampo(100, "22 - Data da Solicitação", guiaSpSadt.DataSolicitacao.ToString("d"));
            NovoCampo(630, "23 - Indicação Clínica", guiaSpSadt.IndicacaoClinica ?? "");

            // Draws the five-row requested-items table under field 23's row and leaves x reset, so
            // the next header starts a fresh row.
            ProcedimentosSolicitados(guiaSpSadt, take, skip);

            NovoHeader("Dados do Contratado Executante");

            // The executing contractor comes from the first executed procedure in the collection's
            // own order. When there is none, fields 29 to 31 are blank.
            var proc = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault();
            NovoCampo(150, "29 - Código na Operadora", proc?.ContratadoConvenioExecutante?.CodigoNaOperadora ?? "");
            // The name is cut with Truncate(50) to fit the 560-point box.
            NovoCampo(560, "30 - Nome do Contratado",
                proc?.ContratadoConvenioExecutante == null
                    ? ""
                    : proc.ContratadoConvenioExecutante.Contratado.Nome.Truncate(50));
            NovoCampo(100, "31 - Código CNES",
                proc?.ContratadoConvenioExecutante?.Contratado.Cnes ?? "");
            NovaLinha();

            // Fields 34 and 35 are always printed empty.
            NovoCampo(100, "34 - Tipo de Consulta", "");
            NovoCampo(120, "35 - Motivo do Encerramento do Atendimento", "");


            NovoHeader("Dados da Execução / Procedimentos e Exames Realizados");

            // ProcedimentosExecutados pulls the cursor back up under this header bar before
            // drawing, which the requested table does not do.
            ProcedimentosExecutados(guiaSpSadt, take, skip);

            NovoHeader("Identificação do(s) Profissional(is) Executante(s)");

            // All team members print on every sheet, whatever the paging.
            IdentificacaoProfissionalExecutante(equipesSadt);

            // The serial-procedure block and the observations follow directly below the team
            // table, with no header bar of their own.
            ProcedimentosEmSerie();

            Observacoes();

            // Traced with four or fewer team members, the totals row lands at y 34 and the
            // signature row at y 13. Each member beyond four lowers both rows by 10 points.
            NovaLinha();
            // Totals 59 to 65 are drawn empty. Six boxes of 113 plus one of 112 plus six gaps of 5
            // make exactly 820.
            NovoCampo(113, "59 - Total de Procedimentos (R$)", "");
            NovoCampo(113, "60 - Total de Taxas e Aluguéis (R$)", "");
            NovoCampo(113, "61 - Total de Materiais (R$)", "");
            NovoCampo(113, "62 - Total de OPME (R$)", "");
            NovoCampo(113, "63 - Total de Medicamentos (R$)", "");
            NovoCampo(113, "64 - Total de Gases Medicinais (R$)", "");
            NovoCampo(112, "65 - Total Geral (R$)", "");

            NovaLinha();
            // Three 270-point signature boxes plus two gaps also make 820.
            NovoCampo(270, "66 - Assinatura do Responsável pela Autorização", "");
            NovoCampo(270, "67 - Assinatura do Beneficiário ou Responsável", "");
            NovoCampo(270, "68 - Assinatura do Contratado", "");

            #endregion

            #region Dados de Despesas

            // A null attendance yields null, and null > 0 is false, so no expense sheet is drawn.
            // Otherwise the expense sheets are added right after this SP/SADT page.
            if (guiaSpSadt.Atendimento?.Despesas.Count > 0) GuiaDespesa(guiaSpSadt, logoConvenio);

            #endregion
        }

        /// <summary>
        /// Draws one labelled box on the current row and moves the x cursor. It never changes y, so
        /// callers choose the row first with NovaLinha or NovoHeader. For example, a first box 120
        /// wide sits at x 10 and ends at 130, and the next box starts at 135.
        /// </summary>
        private void NovoCampo(int tamanho, string titulo, string valor)
        {
            var posiX = _posXFimObjectoAnterior == 0
                ? MarginPagina
                : _posXFimObjectoAnterior + MargemTabela;

            _cb.Rectangle(posiX, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();

            _cb.BeginText();
            // The label is 5-point bold near the top of the 18-point box, and the value is 7-point
            // regular near its bottom.
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);
            _cb.SetTextMatrix(posiX + 3, _posYInicioAtual + 13);
            _cb.ShowText(titulo);
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7f);
            _cb.SetTextMatrix(posiX + 10, _posYInicioAtual + 3);
            _cb.ShowText(valor);
            _cb.EndText();


            // The stored right edge is what positions the next box in the row.
            _posXFimObjectoAnterior = posiX + tamanho;
        }

        /// <summary>
        /// Moves to the next row. From the top-of-page value 0 it goes to 512; otherwise it goes 21
        /// points lower (a gap of 3 plus a height of 18), for example from 512 to 491.
        /// </summary>
        private void NovaLinha()
        {
            _posYInicioAtual = _posYInicioAtual == 0
                ? PosYMax - AlturaTabela
                : _posYInicioAtual - Divisor - AlturaTabela;

            // Each new row starts at the left margin.
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Places a 7-point grey bar 3 points below the current row, then puts the cursor one full
        /// row (21 points) under the bar. From a row at 512, the bar sits at 502 and the next row
        /// at 481.
        /// </summary>
        private void NovoHeader(string titulo)
        {
            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaHeader;

            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, AlturaHeader);
            _cb.Fill();
            // The fill colour goes back to black so the text that follows is not drawn grey.
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);
            _cb.SetTextMatrix(MarginPagina + 3, _posYInicioAtual + 2);
            _cb.ShowText(titulo);
            _cb.EndText();

            // This step lets callers add fields straight after a header. Table methods that need
            // to sit right under the bar add these 21 points back.
            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela;

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a fixed-height table with exactly take rows and fills the rows that have an item
        /// in this page's slice.
        /// </summary>
        private void ProcedimentosSolicitados(GuiaSpSadt guiaspsadt, int take, int skip)
        {
            // Items are sorted by sequence number before slicing, so each page gets consecutive
            // items.
            var procedimentosSolicitados = guiaspsadt.ProcedimentosSolicitados
                .OrderBy(x => x.ItemSequencialGuiaSpSadt)
                .Skip(skip)
                .Take(take)
                .ToArray();

            // 11 points for the column labels plus 10 per row, which is 61 for five rows.
            var alturaTabela = 11 + 10 * take;
            // The table sits 3 points below the row the cursor was on; afterwards the cursor is
            // the table's bottom edge.
            _posYInicioAtual = _posYInicioAtual - Divisor - alturaTabela;
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, alturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);

            // The column-label baseline is 5 points under the table top, and each row is 10 points
            // lower than the one before.
            var itemPosInicial = _posYInicioAtual + alturaTabela - 5;


            _cb.SetTextMatrix(20, itemPosInicial);
            _cb.ShowText("24 - Tabela");
            _cb.SetTextMatrix(60, itemPosInicial);
            _cb.ShowText("25 - Código do Procedimento");
            _cb.SetTextMatrix(145, itemPosInicial);
            _cb.ShowText("26 - Descrição");
            _cb.SetTextMatrix(735, itemPosInicial);
            _cb.ShowText("27 - Qtde. Solic.");
            _cb.SetTextMatrix(785, itemPosInicial);
            _cb.ShowText("28 - Qtde. Aut.");
            _cb.EndText();


            var margemInferiorLinha = 0;

            for (var i = 1; i <= take; i++)
            {
                // Slots past the end of the slice stay empty but still get their rule lines, which
                // keeps the table height fixed.
                var item = i <= procedimentosSolicitados.Length ? procedimentosSolicitados[i - 1] : null;
                margemInferiorLinha = margemInferiorLinha + 10;

                // Items that have an expense type are not written in this table; executed
                // procedures of such a type are listed on the expense sheet.
                if (item != null)
                    if (!item.TipoDespesa.HasValue)
                    {
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 5f);
                        _cb.SetTextMatrix(13, itemPosInicial - margemInferiorLinha);
                        _cb.ShowText(item.ItemSequencialGuiaSpSadt + " -");
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7f);
                        // Values sit 1 point below the sequence number, and the rule line runs 3
                        // points below the row baseline.
                        _cb.SetTextMatrix(25, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.Procedimento?.TabelaProcedimento.Codigo.ToString() ?? string.Empty);
                        _cb.SetTextMatrix(65, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.Procedimento?.Codigo ?? "");
                        _cb.SetTextMatrix(150, itemPosInicial - margemInferiorLinha - 1);
                        // The description is cut to 187 characters.
                        _cb.ShowText(item.Procedimento?.Descricao.Truncate(187) ?? "");
                        _cb.SetTextMatrix(740, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(
                            item.QuantidadeSolicitada.ToString(CultureInfo.CurrentCulture));
                        _cb.SetTextMatrix(790, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(
                            item.QuantidadeAutorizada.ToString(CultureInfo.CurrentCulture));
                        _cb.EndText();
                    }

                // Each column gets a grey underline in every row. The stroke colour goes back to
                // black after the loop.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(50, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(60, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(135, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(145, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(725, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(735, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(775, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(785, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(825, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
            }

            _cb.SetColorStroke(BaseColor.Black);
            _posXFimObjectoAnterior = 0;
        }


        /// <summary>
        /// Draws the executed-procedures table for the same slice as the requested table, with the
        /// same fixed number of rows.
        /// </summary>
        private void ProcedimentosExecutados(GuiaSpSadt guiaspsadt, int take, int skip)
        {
            // Sorted by the linked requested item's sequence number, so the executed rows match
            // the slice shown in the requested table.
            var procedimentosExecutados = guiaspsadt.ProcedimentosExecutados
                .OrderBy(x => x.ProcedimentoSolicitado.ItemSequencialGuiaSpSadt)
                .Skip(skip)
                .Take(take)
                .ToArray();
            // Undoes the 21-point step NovoHeader made, so the table starts 3 points under the
            // grey bar and not one row lower.
            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;

            // Same height as the requested table: 11 + 10 × take.
            var alturaTabela = 11 + 10 * take;
            _posYInicioAtual = _posYInicioAtual - (Divisor + alturaTabela);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, alturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);

            var itemPosInicial = _posYInicioAtual + alturaTabela - 5;

            _cb.SetTextMatrix(20, itemPosInicial);
            _cb.ShowText("36 - Data");
            _cb.SetTextMatrix(70, itemPosInicial);
            _cb.ShowText("37 - Hora Inicial");
            _cb.SetTextMatrix(120, itemPosInicial);
            _cb.ShowText("38 - Hora Final");
            _cb.SetTextMatrix(170, itemPosInicial);
            _cb.ShowText("39 - Tabela");
            _cb.SetTextMatrix(205, itemPosInicial);
            _cb.ShowText("40 - Código do Procedimento");
            _cb.SetTextMatrix(285, itemPosInicial);
            _cb.ShowText("41 - Descrição");
            _cb.SetTextMatrix(545, itemPosInicial);
            _cb.ShowText("42 - Qtde.");
            _cb.SetTextMatrix(580, itemPosInicial);
            _cb.ShowText("43 - Via");
            _cb.SetTextMatrix(610, itemPosInicial);
            _cb.ShowText("44 - Téc.");
            _cb.SetTextMatrix(640, itemPosInicial);
            _cb.ShowText("45 - Fator Red./Acres.");
            _cb.SetTextMatrix(705, itemPosInicial);
            _cb.ShowText("46 - Valor Unitário (R$)");
            _cb.SetTextMatrix(770, itemPosInicial);
            _cb.ShowText("47 - Valor Total (R$)");
            _cb.EndText();

            var margemInferiorLinha = 0;

            for (var i = 1; i <= take; i++)
            {
                // Empty slots and items with an expense type keep blank rows with rule lines.
                var item = i <= procedimentosExecutados.Length ? procedimentosExecutados[i - 1] : null;
                margemInferiorLinha = margemInferiorLinha + 10;

                if (item != null)
                    if (!item.ProcedimentoSolicitado.TipoDespesa.HasValue)
                    {
                        _cb.BeginText();
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 5f);
                        _cb.SetTextMatrix(13, itemPosInicial - margemInferiorLinha);
                        // The sequence number comes from the linked requested item.
                        _cb.ShowText(item.ProcedimentoSolicitado?.ItemSequencialGuiaSpSadt + " -");
                        _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7f);
                        _cb.SetTextMatrix(22, itemPosInicial - margemInferiorLinha - 1);
                        // The date and start time come from DataExecucaoInicial and the end time
                        // from DataExecucaoFinal, using fixed patterns.
                        _cb.ShowText(item.DataExecucaoInicial.ToString("dd/MM/yyyy"));
                        _cb.SetTextMatrix(80, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.DataExecucaoInicial.ToString("HH:mm"));
                        _cb.SetTextMatrix(130, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.DataExecucaoFinal.ToString("HH:mm"));
                        _cb.SetTextMatrix(180, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.ProcedimentoSolicitado.Procedimento?.TabelaProcedimento.Codigo
                            .ToString() ?? string.Empty);
                        _cb.SetTextMatrix(220, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.ProcedimentoSolicitado.Procedimento?.Codigo ?? string.Empty);
                        _cb.SetTextMatrix(290, itemPosInicial - margemInferiorLinha - 1);
                        // The description is cut to 70 characters. Columns 43 to 47 are left
                        // empty.
                        _cb.ShowText(item.ProcedimentoSolicitado.Procedimento?.Descricao.Truncate(70) ??
                                     string.Empty);
                        _cb.SetTextMatrix(555, itemPosInicial - margemInferiorLinha - 1);
                        _cb.ShowText(item.QuantidadeExecutada.ToString(CultureInfo.CurrentCulture));
                        _cb.EndText();
                    }

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(20, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(60, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(70, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(110, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(120, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(160, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(170, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(195, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(205, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(275, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                // From the description column onward, the segments go into one path and are
                // stroked together by the ClosePathStroke at the end.
                _cb.MoveTo(285, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(535, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(545, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(570, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(580, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(600, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(610, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(630, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(640, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(695, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(705, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(760, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(770, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(825, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
            }

            _cb.SetColorStroke(BaseColor.Black);
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Lists each team member in a table of at least four rows and draws the missing rows as
        /// empty rule lines.
        /// </summary>
        private void IdentificacaoProfissionalExecutante(IReadOnlyCollection<EquipeSadt> equipesSadt)
        {
            // Same pull-back as in ProcedimentosExecutados, so the table sits right under its
            // header bar.
            _posYInicioAtual = _posYInicioAtual + Divisor + AlturaTabela;

            // The row count is the member count but never below four. For example, 2 members give
            // 4 rows and a height of 51, and 6 members give 6 rows and a height of 71.
            var quantidadeLinhas = equipesSadt.Count;
            if (quantidadeLinhas <= 4)
                quantidadeLinhas = 4;

            var alturaTabela = 11 + 10 * quantidadeLinhas;

            _posYInicioAtual = _posYInicioAtual - (Divisor + alturaTabela);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, alturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);

            var itemPosInicial = _posYInicioAtual + alturaTabela - 5;

            _cb.SetTextMatrix(13, itemPosInicial);
            _cb.ShowText("48 - Seq. Ref.");
            _cb.SetTextMatrix(58, itemPosInicial);
            _cb.ShowText("49 - Grau Part.");
            _cb.SetTextMatrix(108, itemPosInicial);
            _cb.ShowText("50 - Código na Operadora / CPF");
            _cb.SetTextMatrix(213, itemPosInicial);
            _cb.ShowText("51 - Nome do Profissional");
            _cb.SetTextMatrix(550, itemPosInicial);
            _cb.ShowText("52 - Conselho Profissional");
            _cb.SetTextMatrix(640, itemPosInicial);
            _cb.ShowText("53 - Número no Conselho");
            _cb.SetTextMatrix(740, itemPosInicial);
            _cb.ShowText("54 - UF");
            _cb.SetTextMatrix(770, itemPosInicial);
            _cb.ShowText("55 - Código CBO");
            _cb.EndText();


            var margemInferiorLinha = 0;

            // Members are sorted by participation degree, and the degree prints as its integer
            // value.
            foreach (var item in equipesSadt.OrderBy(x => x.GrauParticipacao))
            {
                margemInferiorLinha = margemInferiorLinha + 10;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7f);
                _cb.SetTextMatrix(20, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(item.ProcedimentoExecutado.ProcedimentoSolicitado.ItemSequencialGuiaSpSadt
                    .ToString());
                _cb.SetTextMatrix(70, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(((int) item.GrauParticipacao).ToString());
                _cb.SetTextMatrix(130, itemPosInicial - margemInferiorLinha - 1);
                // Column 50 shows the professional's CPF.
                _cb.ShowText(item.Profissional.Cpf);
                _cb.SetTextMatrix(220, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(item.Profissional.Nome);
                _cb.SetTextMatrix(570, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(item.Profissional.ConselhoProfissional.Sigla);
                _cb.SetTextMatrix(660, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(item.Profissional.NumeroConselhoProfissional);
                _cb.SetTextMatrix(745, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(item.Profissional.UfConselho.Sigla);
                _cb.SetTextMatrix(780, itemPosInicial - margemInferiorLinha - 1);
                _cb.ShowText(item.Cbo.Codigo.ToString());
                _cb.EndText();

                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(13, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(48, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(58, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(98, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(108, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(203, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(213, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(547, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(550, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(630, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(640, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(730, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(740, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(760, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(770, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(825, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            // Pads from the member count up to four rows with rule lines only. The loop runs zero
            // times when there are four or more members.
            for (var i = equipesSadt.Count + 1; i <= quantidadeLinhas; i++)
            {
                margemInferiorLinha = margemInferiorLinha + 10;
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(13, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(48, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(58, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(98, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(108, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(203, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(213, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(547, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(550, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(630, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.MoveTo(640, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(730, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(740, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(760, itemPosInicial - margemInferiorLinha - 3);
                _cb.MoveTo(770, itemPosInicial - margemInferiorLinha - 3);
                _cb.LineTo(825, itemPosInicial - margemInferiorLinha - 3);
                _cb.ClosePathStroke();
                _cb.SetColorStroke(BaseColor.Black);
            }

            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a fixed 31-point box with two rows of five numbered slots for the dates and
        /// signatures of serial procedures.
        /// </summary>
        private void ProcedimentosEmSerie()
        {
            var alturaTabela = 31;
            _posYInicioAtual = _posYInicioAtual - (Divisor + alturaTabela);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, alturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);

            var itemPosInicial = _posYInicioAtual + alturaTabela - 5;

            _cb.SetTextMatrix(13, itemPosInicial);
            _cb.ShowText(
                "56 - Data de realização de Procedimento em série   57 - Assinatura do Beneficiário ou Responsável");
            _cb.EndText();
            var margemInferiorLinha = 0;
            var numero = 0;
            // Row 1 is numbered 1, 3, 5, 7, 9 and row 2 is numbered 2, 4, 6, 8, 10, because each
            // row starts at its own index and steps by 2.
            for (var i = 1; i <= 2; i++)
            {
                margemInferiorLinha = margemInferiorLinha + 10;
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 5f);
                _cb.SetColorStroke(BaseColor.Gray);
                for (var j = 1; j <= 5; j++)
                {
                    if (j == 1)
                    {
                        numero = i;
                        // _posXFimObjectoAnterior is reused as the slot's x, giving 13, 178, 343,
                        // 508 and 673 for the five slots.
                        _posXFimObjectoAnterior = 13;
                    }
                    else
                    {
                        numero = numero + 2;
                        _posXFimObjectoAnterior += 165;
                    }


                    _cb.BeginText();
                    // The two-digit 10 is moved 2 points left.
                    _cb.SetTextMatrix(_posXFimObjectoAnterior - (numero == 10 ? 2 : 0),
                        itemPosInicial - margemInferiorLinha - 1);
                    _cb.ShowText(numero + " - ");
                    _cb.EndText();
                    // Each slot has a date line from x + 10 to x + 58 and a signature line from x
                    // + 68 to x + 150.
                    _cb.MoveTo(_posXFimObjectoAnterior + 10, itemPosInicial - margemInferiorLinha - 3);
                    _cb.LineTo(_posXFimObjectoAnterior + 58, itemPosInicial - margemInferiorLinha - 3);
                    _cb.MoveTo(_posXFimObjectoAnterior + 68, itemPosInicial - margemInferiorLinha - 3);
                    _cb.LineTo(_posXFimObjectoAnterior + 150, itemPosInicial - margemInferiorLinha - 3);
                    _cb.ClosePathStroke();
                }

                _cb.SetColorStroke(BaseColor.Black);
            }

            // Puts x back to the row-start value that later NovoCampo calls expect.
            _posXFimObjectoAnterior = 0;
        }

        /// <summary>
        /// Draws a grey 31-point box for field 58, filled and outlined, with only its label inside.
        /// </summary>
        private void Observacoes()
        {
            var alturaTabela = 31;
            _posYInicioAtual = _posYInicioAtual - (Divisor + alturaTabela);
            _cb.SetColorFill(BaseColor.LightGray);
            _cb.Rectangle(MarginPagina, _posYInicioAtual, 820, alturaTabela);
            _cb.ClosePathFillStroke();
            // The fill colour goes back to black for the label text and for later drawing.
            _cb.SetColorFill(BaseColor.Black);
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);

            var itemPosInicial = _posYInicioAtual + alturaTabela - 5;

            _cb.SetTextMatrix(13, itemPosInicial);
            _cb.ShowText("58 - Observação / justificativa");
            _cb.EndText();
        }

        /// <summary>
        /// Expense sheets are built in three steps: the frame with rule lines, the filled rows
        /// (which start new sheets as needed), and the footer on the last sheet.
        /// </summary>
        private void GuiaDespesa(GuiaSpSadt guiaSpSadt, byte[] logoConvenio)
        {
            CabecalhoGuiaDespesa(guiaSpSadt, logoConvenio);
            PreencherDespesas(guiaSpSadt, logoConvenio);
            RodapeGuiaDespesa();
        }

        /// <summary>
        /// Starts a fresh page and draws the expense sheet frame: the title, the guide fields, the
        /// expense-code legend bar, the column labels and 38 empty rule lines inside a box from y
        /// 35 to 468.
        /// </summary>
        private void CabecalhoGuiaDespesa(GuiaSpSadt guiaSpSadt, byte[] logoConvenio)
        {
            _doc.NewPage();
            // The line width is set again on the new page so the rule lines match the SP/SADT
            // sheet.
            _cb.SetLineWidth(0.5f);

            if (logoConvenio.Length != 0)
            {
                var logo = Image.GetInstance(logoConvenio);
                logo.ScalePercent(25f);
                logo.SetAbsolutePosition(10f, 540f);
                _doc.Add(logo);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7f);
            _cb.SetTextMatrix(650f, 578f);
            _cb.ShowText("2- Nº Guia no Prestador");
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12f);
            _cb.SetTextMatrix(735f, 576f);
            // Here the guide number is cut to 14 characters.
            _cb.ShowText(guiaSpSadt.NumeroGuiaPrestador.Truncate(14) ?? string.Empty);
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12f);
            _cb.SetTextMatrix(325f, 565f);
            _cb.ShowText("GUIA DE OUTRAS DESPESAS");
            _cb.EndText();
            // The cursor goes back to the top-of-page value so this sheet's rows start at 512,
            // like the main sheet.
            _posYInicioAtual = 0;

            NovaLinha();

            NovoCampo(120, "1 - Registro ANS",
                guiaSpSadt.ContratadoConvenioSolicitante?.Convenio?.RegistroAns ?? string.Empty);
            NovoCampo(180, "2 - Número da Guia Principal", guiaSpSadt.NumeroGuiaPrincipal ?? "");

            // Traced: the fields sit at 512, this header bar at 502 and its row at 481. The legend
            // bar below lands at 471 and moves the cursor to 450.
            NovoHeader("Dados do Contratado Executante");

            var proc = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault();
            NovoCampo(150, "3 - Código na Operadora", proc?.ContratadoConvenioExecutante?.CodigoNaOperadora ?? "");
            NovoCampo(560, "4 - Nome do Contratado",
                proc?.ContratadoConvenioExecutante == null
                    ? ""
                    : proc.ContratadoConvenioExecutante.Contratado.Nome);
            NovoCampo(100, "5 - Código CNES",
                proc?.ContratadoConvenioExecutante?.Contratado.Cnes.Truncate(24) ?? "");

            // The legend lists the codes that column 6 prints as numbers.
            NovoHeader(
                "Código de Despesas Realizadas CD = 1-Gases Medicinais  2-Medicamentos  3-Materiais  5-Diárias  7-Taxas e aluguéis  8-OPME");


            // Pulls the cursor 12 points back up, to 462, so the column labels sit just under the
            // legend bar. PreencherDespesas starts its rows from this value.
            _posYInicioAtual += 12;


            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5f);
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

            // The rule lines start 3 points below the labels, at 459, and step down 11 points
            // each.
            var marginTopLinha = _posYInicioAtual - 3;

            // i runs from 0 to 37, giving 38 rule lines; the first is at 448 and the last at 459 −
            // 38 × 11 = 41, just inside the box bottom at 35.
            for (var i = 0; i <= 37; i++)
            {
                marginTopLinha -= 11;
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(15, marginTopLinha);
                _cb.LineTo(30, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(40, marginTopLinha);
                _cb.LineTo(75, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(85, marginTopLinha);
                _cb.LineTo(115, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(125, marginTopLinha);
                _cb.LineTo(150, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(160, marginTopLinha);
                _cb.LineTo(180, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(190, marginTopLinha);
                _cb.LineTo(230, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(240, marginTopLinha);
                _cb.LineTo(255, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(265, marginTopLinha);
                _cb.LineTo(305, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(315, marginTopLinha);
                _cb.LineTo(355, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(365, marginTopLinha);
                _cb.LineTo(405, marginTopLinha);
                _cb.ClosePathStroke();
                _cb.MoveTo(415, marginTopLinha);
                _cb.LineTo(825, marginTopLinha);
                _cb.ClosePathStroke();
            }

            _cb.SetColorStroke(BaseColor.Black);
            // The box from y 35 up to 468 frames the labels and the rule lines. The footer row
            // goes below it, at y 13.
            _cb.Rectangle(MarginPagina, 35, 820, 433);
            _cb.Stroke();
        }

        /// <summary>
        /// _numeroItens counts the rows on the current expense sheet, and _alturaConteudo is the
        /// baseline of the last row drawn. Both are shared with VerificarQuantidadeItens.
        /// </summary>
        private int _numeroItens;
        private int _alturaConteudo;

        /// <summary>
        /// Writes one row for each executed procedure whose requested item has an expense type, in
        /// the collection's own order, with rows 11 points apart.
        /// </summary>
        private void PreencherDespesas(GuiaSpSadt guiaSpSadt, byte[] logoConvenio)
        {
            // Starts at the label baseline (462 after the header), so the first row prints at 451,
            // 3 points above the first rule line at 448.
            _alturaConteudo = _posYInicioAtual;
            _numeroItens = 0;
            foreach (var proc in guiaSpSadt.ProcedimentosExecutados)
                if (proc.ProcedimentoSolicitado.TipoDespesa.HasValue)
                {
                    // The count is checked before drawing, so the row that triggers a new sheet
                    // lands on that sheet's first line. With this order the first sheet holds 37
                    // rows and each later sheet holds 38.
                    VerificarQuantidadeItens(guiaSpSadt, logoConvenio);

                    _alturaConteudo -= 11;

                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7f);
                    _cb.SetTextMatrix(15, _alturaConteudo);
                    // The expense type prints as its numeric value, matching the codes in the
                    // legend.
                    _cb.ShowText(proc.ProcedimentoSolicitado.TipoDespesa.Value.ToString("D"));
                    _cb.SetTextMatrix(40, _alturaConteudo);
                    // The date column shows the final execution date in the culture's short date
                    // pattern, and both times use the short time pattern.
                    _cb.ShowText(proc.DataExecucaoFinal.ToString("d"));
                    _cb.SetTextMatrix(85, _alturaConteudo);
                    _cb.ShowText(proc.DataExecucaoInicial.ToString("t"));
                    _cb.SetTextMatrix(125, _alturaConteudo);
                    _cb.ShowText(proc.DataExecucaoFinal.ToString("t"));
                    _cb.SetTextMatrix(160, _alturaConteudo);
                    _cb.ShowText(
                        proc.ProcedimentoSolicitado.Procedimento?.TabelaProcedimento.Codigo.ToString("D") ??
                        string.Empty);
                    _cb.SetTextMatrix(190, _alturaConteudo);
                    _cb.ShowText(proc.ProcedimentoSolicitado.Procedimento?.Codigo ?? string.Empty);
                    _cb.SetTextMatrix(240, _alturaConteudo);
                    // Quantity with two decimals.
                    _cb.ShowText(proc.QuantidadeExecutada.ToString("N2"));
                    _cb.SetTextMatrix(315, _alturaConteudo);
                    // Value columns 14 and 15 are printed empty.
                    _cb.ShowText(string.Empty);
                    _cb.SetTextMatrix(365, _alturaConteudo);
                    _cb.ShowText(string.Empty);
                    _cb.SetTextMatrix(415, _alturaConteudo);
                    // The description is cut to 35 characters.
                    _cb.ShowText(proc.ProcedimentoSolicitado.Procedimento?.Descricao.Truncate(35) ??
                                 string.Empty);
                    _cb.EndText();
                }
        }


        /// <summary>
        /// Draws the footer row at y 13, below the box bottom at 35, with totals 17 to 23 left
        /// empty. Seven 113-point boxes and six gaps take 821 points from x 10. The first box
        /// starts at the margin because the last header reset x.
        /// </summary>
        private void RodapeGuiaDespesa()
        {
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
        /// Counts expense rows across sheets; on reaching 38 the current sheet gets its footer and
        /// a new sheet with header and rule lines is started. The count is an instance field and is
        /// cleared each time an expenses section starts being filled.
        /// </summary>
        private void VerificarQuantidadeItens(GuiaSpSadt guiaSpSadt, byte[] logoConvenio)
        {
            _numeroItens++;

            // Below 38, the row just goes onto the current sheet.
            if (_numeroItens < 38) return;

            _numeroItens = 0;
            // Here _posYInicioAtual still holds the previous header's label baseline (462), since
            // nothing has moved it since then, so the row position restarts at the top of the new
            // sheet.
            _alturaConteudo = _posYInicioAtual;
            // The footer closes the full sheet before CabecalhoGuiaDespesa starts the next page.
            RodapeGuiaDespesa();
            CabecalhoGuiaDespesa(guiaSpSadt, logoConvenio);
        }
    }
}
