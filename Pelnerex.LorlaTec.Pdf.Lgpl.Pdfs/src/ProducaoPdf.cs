/*
 * Builds a landscape A4 production report as a PDF, 24 records per page. GerarPdf cuts the list
 * into page-sized slices. For each page, PrintCabecalho draws the logos, title and filter line,
 * then the vertical cursor is reset and Print writes the heading row and one underlined row per
 * record. The instance holds the document, its drawing surfaces, the cursor and a running row
 * counter, so the pages of a call share that state. A failure is recorded in Mensagens and
 * reported through a false return.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class ProducaoPdf
    {
        public enum OrdemRelatorio
        {
            DataExecucao = 1,
            NomeBeneficiario = 2,
            NumeroCartao = 3,
            NumeroGuiaOperadora = 4
        }

        private const int PosYMax = 550;
        private const int AlturaTabela = 15;
        private const int Divisor = 3;
        /// <summary>
        /// Running row number printed beside each record; it is not reset between pages, so
        /// numbering continues through the report (page 2 starts at 25).
        /// </summary>
        private int _contador;

        #region Propriedades

        /// <summary>
        /// Baseline of the current table; 0 means no table has been started on the page, which
        /// NovaLinha turns into the first position.
        /// </summary>
        private int _posYInicioAtual;
        private Document _doc;
        private ColumnText _ct;
        private PdfContentByte _cb;
        /// <summary>
        /// Collects the message and inner exception of a failure caught by GerarPdf.
        /// </summary>
        private readonly IList<string> Mensagens = new List<string>();
        private MemoryStream _output;

        #endregion
        #region Métodos

        /// <summary>
        /// Returns true with the finished PDF in pdfByteArray. It returns false with whatever bytes
        /// were written before the failure, since the catch path reads the stream without closing
        /// the document.
        /// </summary>
        public bool GerarPdf(IList<ProducaoViewModel> producao, UsuarioMed contratado, DateTime dataInicial, DateTime dataFinal, UsuarioMed profissionalExecutante, string titulo, out byte[] pdfByteArray)
        {
            _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle(titulo);
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();

            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);

            _ct = new ColumnText(_cb);
            
            try
            {

                // The page count is the ceiling of Count/24: 50 records give 2 full pages plus 1
                // for the remaining 2, so 3 pages, sliced from offsets 0, 24 and 48. An empty list
                // gives 0 pages and the loop draws nothing.
                var paginas = (producao.Count/24);
                paginas += producao.Count%24 != 0 ? 1 : 0;

                int posInicio = 0;
                for (int pagina = 1; pagina <= paginas; pagina++)
                {
                    if(pagina > 1)
                    {
                        _doc.NewPage();
                        // The offset advances by 24 only from the second page on, so page 1 starts
                        // at record 0.
                        posInicio += 24;
                    }

                    // The filter line is the contractor name, then the executing professional when
                    // one is given, then the date range, joined with dashes.
                    var filtroText = contratado.Nome + " - ";
                    if (profissionalExecutante != null)
                    {
                        filtroText += profissionalExecutante.Nome + " - ";
                    }
                    filtroText += dataInicial.ToString("dd/MM/yyyy") + " á " + dataFinal.ToString("dd/MM/yyyy");
                    
                    // The convenio used for the header logos comes from the first record of the
                    // whole list, so every page shows the same logos.
                    var beneficiarioConvenio = producao.FirstOrDefault();
                    PrintCabecalho(beneficiarioConvenio?.BeneficiarioConvenio?.Convenio, filtroText, titulo);

                    var listaProducoesPagina = producao.Skip(posInicio).Take(24);
                    // Zeroing the cursor makes Print's first NovaLinha call place the table at y
                    // 515 on each page.
                    _posYInicioAtual = 0;
                    Print(listaProducoesPagina);
                }

                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception e)
            {
                pdfByteArray = _output.ToArray();
                Mensagens.Add(e.Message + " - " + e.InnerException);
                return false;
            }
        }

        private void PrintCabecalho(Convenio convenio, string filtroText, string titulo)
        {
            // The image folder comes from the ApiMapPath parameter; when it is blank the logos are
            // skipped and only the title and filter text are drawn.
            var pastaImg = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!string.IsNullOrWhiteSpace(pastaImg))
            {
                // Both logo files are looked up by the convenio's NomeLogo, one at the top-left
                // and one at the top-right corner.
                var imagem = Image.GetInstance($"{pastaImg}/daldaren{convenio.NomeLogo}.png");
                imagem.ScalePercent(40);
                imagem.SetAbsolutePosition(15, 540);
                _doc.Add(imagem);

                var ansImg = Image.GetInstance($"{pastaImg}/ans{convenio.NomeLogo}.png");
                ansImg.ScalePercent(50);
                ansImg.SetAbsolutePosition(745, 550);
                _doc.Add(ansImg);
            }

            // The title spans the full landscape width (x 0 to 840) and is centred; the filter
            // line below is narrowed to x 100–740, between the two logo positions.
            _ct.SetSimpleColumn(new Phrase(new Chunk(titulo.ToUpper(), FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12, Font.NORMAL))), 0, 580, 840, 0, 30, Element.ALIGN_CENTER);
            _ct.Go();

            _ct.SetSimpleColumn(new Phrase(new Chunk(filtroText, FontFactory.GetFont(FontFactory.HELVETICA, 6, Font.NORMAL))), 100, 550, 740, 0, 10,
                Element.ALIGN_CENTER);
            _ct.Go();
        }

        /// <summary>
        /// Draws the heading row, then one row per record, each 20 points below the previous. With
        /// the table starting at 515, the 24th row of a page is drawn at 515 − 480 = 35.
        /// </summary>
        private void Print(IEnumerable<ProducaoViewModel> producao)
        {
            NovaLinha();

            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 7);

            _cb.BeginText();

            _cb.SetTextMatrix(25, _posYInicioAtual + 5);
            _cb.ShowText("Data de");

            _cb.SetTextMatrix(25, _posYInicioAtual - 5);
            _cb.ShowText("Execução");

            _cb.SetTextMatrix(75, _posYInicioAtual + 5);
            _cb.ShowText("Nº Guia");

            _cb.SetTextMatrix(75, _posYInicioAtual - 5);
            _cb.ShowText("Prestador");

            _cb.SetTextMatrix(125, _posYInicioAtual + 5);
            _cb.ShowText("Nº Guia");

            _cb.SetTextMatrix(125, _posYInicioAtual - 5);
            _cb.ShowText("Operadora");

            _cb.SetTextMatrix(175, _posYInicioAtual);
            _cb.ShowText("Beneficiário");

            _cb.SetTextMatrix(380, _posYInicioAtual);
            _cb.ShowText("Procedimento");

            _cb.SetTextMatrix(710, _posYInicioAtual + 5);
            _cb.ShowText("Qtde.");

            _cb.SetTextMatrix(710, _posYInicioAtual - 5);
            _cb.ShowText("Sol.");

            _cb.SetTextMatrix(745, _posYInicioAtual + 5);
            _cb.ShowText("Qtde.");

            _cb.SetTextMatrix(745, _posYInicioAtual - 5);
            _cb.ShowText("Exec.");

            _cb.SetTextMatrix(780, _posYInicioAtual);
            _cb.ShowText("Status");

            _cb.EndText();

            int alturaLinha = 20;
            int alturaTabela = 0;
            foreach (var producoes in producao)
            {
                alturaTabela += alturaLinha;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 5);
                // The row number is printed in 5-point text at x 15, just left of the first
                // column, and then the font returns to 7 points for the data cells.
                _contador++;
                _cb.SetTextMatrix(15, _posYInicioAtual - alturaTabela + 1);
                _cb.ShowText(_contador.ToString());
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                _cb.SetTextMatrix(25, _posYInicioAtual - alturaTabela);
                _cb.ShowText(producoes.DataExecucao?.ToString("dd/MM/yyyy"));
                _cb.SetTextMatrix(75, _posYInicioAtual - alturaTabela);
                _cb.ShowText(producoes.NumeroGuiaPrestador);
                _cb.SetTextMatrix(125, _posYInicioAtual - alturaTabela);
                _cb.ShowText(producoes.NumeroGuiaOperadora ?? string.Empty);
                _cb.SetTextMatrix(175, _posYInicioAtual - alturaTabela);
                // When BeneficiarioConvenio is null, both parts are null and the concatenation
                // yields a single space, so the cell is blank instead of throwing.
                _cb.ShowText((producoes.BeneficiarioConvenio?.NumeroCartao + " " + producoes.BeneficiarioConvenio?.Beneficiario.Nome).Truncate(45));
                _cb.SetTextMatrix(380, _posYInicioAtual - alturaTabela);
                _cb.ShowText((producoes.Procedimento.Codigo + " " + producoes.Procedimento.Descricao).Truncate(93));
                _cb.SetTextMatrix(710, _posYInicioAtual - alturaTabela);
                _cb.ShowText(producoes.QuantidadeSolicitada.ToString(CultureInfo.CurrentCulture));
                _cb.SetTextMatrix(745, _posYInicioAtual - alturaTabela);
                _cb.ShowText(producoes.QuantidadeExecutada.ToString(CultureInfo.CurrentCulture));
                _cb.SetTextMatrix(780, _posYInicioAtual - alturaTabela);
                _cb.ShowText(producoes.StatusIntegracao.GetDescription());
                _cb.EndText();

                // Each cell gets a gray underline 2 points below the text baseline, spanning that
                // column's width. The stroke colour is set back to black after the row so later
                // drawing is unaffected.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.MoveTo(25, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(65, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(75, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(115, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(125, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(165, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(175, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(370, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(380, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(700, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(710, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(735, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(745, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(770, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.MoveTo(780, _posYInicioAtual - alturaTabela - 2);
                _cb.LineTo(830, _posYInicioAtual - alturaTabela - 2);
                _cb.ClosePathStroke();

                _cb.SetColorStroke(BaseColor.Black);
            }
        }

        private void NovaLinha()
        {
            // A zero cursor means a fresh page, so the table starts at y 515.
            if (_posYInicioAtual == 0)
            {
                _posYInicioAtual = 515;
            }
            else
            {
                _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela - 10;
            }
        }

        #endregion
    }
}
