/*
 * Renders a list of protocols as a landscape A4 PDF table held in memory, 24 rows per page,
 * highest Id first. The constructor opens the iTextSharp document and its direct content layer.
 * GerarPdf then runs Report, which for each page resets the vertical cursor, draws the header
 * through PrintCabecalho and the rows through Print. It then closes the document and copies the
 * stream. Print asks NovaLinha for the header row's baseline and places every row a fixed 20
 * points below the previous one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class ProtocolosPdf
    {
        public readonly IList<string> Mensagens;
        
        private readonly Document _doc;
        private readonly MemoryStream _output;
        private readonly PdfContentByte _cb;
        private readonly ColumnText _ct;

        /// <summary>
        /// Top reference for the table: NovaLinha puts the first header baseline 35 points below
        /// it, at 515.
        /// </summary>
        private const int PosYMax = 550;
        private const int AlturaTabela = 15;
        private const int Divisor = 3;
        /// <summary>
        /// Baseline of the current header row; 0 is a sentinel meaning no row has been placed on
        /// this page yet.
        /// </summary>
        private int _posYInicioAtual;
        /// <summary>
        /// Running row number printed to the left of each row; it is never reset between pages, so
        /// page two starts at 25.
        /// </summary>
        private int _contador;

        public ProtocolosPdf()
        {
            // Rotated A4 is about 842 points wide by 595 high, which is the space the fixed x and
            // y coordinates below assume.
            _doc = new Document(PageSize.A4.Rotate(), 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Relação de Protocolos");
            _doc.AddAuthor("Pelnerex Tecnologia");
            // The document must be open before DirectContent is used or any content is added.
            _doc.Open();
            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);
            _ct = new ColumnText(_cb);
        }

        public bool GerarPdf(IList<Protocolo> protocolos, string filtroTexto, out byte[] pdfByteArray)
        {
            try
            {
                // Report draws everything, and Close then finishes the PDF so the stream holds a
                // complete file before ToArray copies it.
                Report(protocolos, filtroTexto);
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception ex)
            {
                // Failures are written to the console and rethrown, so the method either returns
                // true or throws, and the out array is set only on success.
                Console.WriteLine(ex);
                throw;
            }
        }

        private void Report(IList<Protocolo> protocolos, string filtroTexto)
        {
            // Page count is the ceiling of Count / 24. For 50 protocols, 50 / 24 = 2, plus 1 for
            // the remainder of 2, gives 3 pages starting at offsets 0, 24 and 48. An empty list
            // gives 0 pages, and nothing is drawn.
            var paginas = protocolos.Count / 24;
            paginas += (protocolos.Count % 24 != 0 ? 1 : 0);
            var posInicial = 0;
            for (var i = 1; i <= paginas; i++)
            {
                if (i > 1)
                {
                    _doc.NewPage();
                    posInicial += 24;
                }
                // Resetting to the sentinel makes NovaLinha start each page at the top again.
                _posYInicioAtual = 0;
                // The first protocol in input order, not in the sorted order, supplies the
                // agreement whose logos are drawn.
                PrintCabecalho(protocolos.FirstOrDefault(), filtroTexto);
                // The sort is redone on every page, and Skip and Take over the same descending-Id
                // order slice out this page's 24 rows.
                var tabela = protocolos.OrderByDescending(x => x.Id).Skip(posInicial).Take(24);
                Print(tabela);
            }
        }

        private void PrintCabecalho(Protocolo protocolo, string filtroText)
        {
            // Logos are loaded from the folder named by the ApiMapPath parameter; when it is
            // blank, both images are skipped and only text is drawn.
            var pathImg = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!String.IsNullOrWhiteSpace(pathImg))
            {
                var imgFileName = pathImg + $"/daldaren{protocolo.UnidadeAtendimento.Convenio.NomeLogo}.png";
                var imagem = Image.GetInstance(imgFileName);
                imagem.ScalePercent(40f);
                imagem.SetAbsolutePosition(15, 540);
                _doc.Add(imagem);
            }
            // The title column spans nearly the whole landscape width, so centering places it
            // mid-page; the filter text below it is narrower and set in 6-point type.
            _ct.SetSimpleColumn(new Phrase(new Chunk("RELAÇÃO DE PROTOCOLOS", FontFactory.GetFont("Helvetica-Bold", 12, 0))), 0, 580, 840, 0, 30, Element.ALIGN_CENTER);
            _ct.Go();
            _ct.SetSimpleColumn(new Phrase(new Chunk(filtroText, FontFactory.GetFont("Helvetica", 6, 0))), 100, 550, 740, 0, 10, Element.ALIGN_CENTER);
            _ct.Go();
            
            if (!String.IsNullOrWhiteSpace(pathImg))
            {
                var imgFileName2 = pathImg + $"/ans{protocolo.UnidadeAtendimento.Convenio.NomeLogo}.png";
                var imagem2 = Image.GetInstance(imgFileName2);
                imagem2.ScalePercent(50f);
                imagem2.SetAbsolutePosition(745, 550);
                _doc.Add(imagem2);
            }
        }

        private void Print(IEnumerable<Protocolo> protocolos)
        {
            NovaLinha();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.BeginText();
            _cb.SetTextMatrix(35, _posYInicioAtual);
            _cb.ShowText("Data");
            _cb.SetTextMatrix(90, _posYInicioAtual);
            _cb.ShowText("Nº Protocolo");
            _cb.SetTextMatrix(185, _posYInicioAtual);
            _cb.ShowText("Solicitante");
            _cb.SetTextMatrix(460, _posYInicioAtual);
            _cb.ShowText("Responsável");
            _cb.SetTextMatrix(625, _posYInicioAtual);
            _cb.ShowText("Atendente");
            _cb.SetTextMatrix(790, _posYInicioAtual);
            _cb.ShowText("Status");
            _cb.EndText();
            // Each row sits 20 points below the previous one. Row 1 lands at 495 and row 24 at 515
            // − 480 = 35, near the bottom of the page.
            var posicao = 0;
            foreach (var protocolo in protocolos)
            {
                posicao += 20;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 5);
                _contador++;
                // The counter is drawn one point higher, in 5-point type at the far left, outside
                // the underlined columns.
                _cb.SetTextMatrix(15, _posYInicioAtual - posicao + 1);
                _cb.ShowText(_contador.ToString());

                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
                _cb.SetTextMatrix(35, _posYInicioAtual - posicao);
                _cb.ShowText(protocolo.DataInclusao.ToString("dd/MM/yyyy"));
                _cb.SetTextMatrix(92, _posYInicioAtual - posicao);
                _cb.ShowText(protocolo.NumeroProtocolo);
                _cb.SetTextMatrix(185, _posYInicioAtual - posicao);
                // Shows the card number and beneficiary name when a card number exists, otherwise
                // the CPF/CNPJ and requester name.
                _cb.ShowText((protocolo.NumeroCartaoBeneficiario != null ? protocolo.NumeroCartaoBeneficiario + " " + protocolo.NomeBeneficiario : protocolo.CpfCnpj + " " + protocolo.NomeSolicitante).Truncate(70));

                _cb.SetTextMatrix(460, _posYInicioAtual - posicao);
                _cb.ShowText(protocolo.Responsavel.Truncate(45));
                _cb.SetTextMatrix(625, _posYInicioAtual - posicao);
                _cb.ShowText(protocolo.LoginInclusao.Truncate(45));
                _cb.SetTextMatrix(790, _posYInicioAtual - posicao);
                _cb.ShowText(protocolo.StatusProtocolo.GetDescription());
                _cb.EndText();
                
                // Gray rules are drawn under each cell, 2 points below the baseline, and the
                // stroke color goes back to black after the row.
                _cb.SetColorStroke(BaseColor.Gray);
                //data
                _cb.MoveTo(30, (_posYInicioAtual - posicao) - 2);
                _cb.LineTo(80, (_posYInicioAtual - posicao) - 2);
                _cb.ClosePathStroke();
                //protocolo
                _cb.MoveTo(90, (_posYInicioAtual - posicao) - 2);
                _cb.LineTo(175, (_posYInicioAtual - posicao) - 3);
                _cb.ClosePathStroke();
                //solicitante
                _cb.MoveTo(185, (_posYInicioAtual - posicao) - 2);
                _cb.LineTo(450, (_posYInicioAtual - posicao) - 2);
                _cb.ClosePathStroke();
                //responsavel
                _cb.MoveTo(460, (_posYInicioAtual - posicao) - 2);
                _cb.LineTo(615, (_posYInicioAtual - posicao) - 2);
                _cb.ClosePathStroke();
                //atendente
                _cb.MoveTo(625, (_posYInicioAtual - posicao) - 2);
                _cb.LineTo(780, (_posYInicioAtual - posicao) - 2);
                _cb.ClosePathStroke();
                //status
                _cb.MoveTo(790, (_posYInicioAtual - posicao) - 2);
                _cb.LineTo(830, (_posYInicioAtual - posicao) - 2);
                _cb.ClosePathStroke();
                
                _cb.SetColorStroke(BaseColor.Black);
            }
        }

        private void NovaLinha()
        {
            // On the first call the cursor holds the 0 sentinel, so it jumps to 550 − 35 = 515.
            // Later calls step down 3 + 15 + 10 = 28 points.
            if (_posYInicioAtual == 0)
            {
                _posYInicioAtual = PosYMax - 35;
                return;
            }
            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela - 10;
        }
    }
}
