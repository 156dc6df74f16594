/*
 * Builds a one-page A4 eligibility receipt as a PDF in memory using iTextSharp. The constructor
 * opens the document over a MemoryStream, and GerarPdf runs Report, closes the document and
 * returns the bytes. Report draws logos, a title and rows of boxed fields through NovaLinha and
 * NovoCampo, which share two cursor fields: the current row's bottom Y and the X where the last
 * box ended. NovaLinha must run before the first NovoCampo of each row. A status line, green or
 * red depending on whether refusal reasons exist, comes last, followed by the reasons text when
 * there are any.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    class XmlElegibilidadePdf
    {
        /// <summary>
        /// Right edge of the last box drawn in the current row; 0 means the row has no box yet.
        /// </summary>
        private int _posXFimObjectoAnterior;
        /// <summary>
        /// Bottom Y of the current row, in points from the page bottom; 0 means no row has been
        /// started.
        /// </summary>
        private int _posYInicioAtual;
        private readonly Document _doc;
        private readonly MemoryStream _output;
        private readonly PdfContentByte _cb;
        private readonly ColumnText _ct;
        /// <summary>
        /// Receives the message of any exception caught in GerarPdf.
        /// </summary>
        private readonly IList<string> _mensagens;

        public XmlElegibilidadePdf()
        {
            _mensagens = new List<string>();
            // Margins are left 30, right 30, top 50 and bottom 30 points.
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            // The writer is bound before Open so that all output lands in _output.
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Comprovante de Elegibilidade");
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();
            // Direct content uses absolute page coordinates, so the positions used later ignore
            // the document margins.
            _cb = writer.DirectContent;
            _cb.SetLineWidth(.5f);
            _ct = new ColumnText(_cb);
        }

        /// <summary>
        /// On any exception it returns false, and the out values hold the bytes written so far and
        /// an empty sequence.
        /// </summary>
        public bool GerarPdf(XmlElegibilidade xmlElegibilidade, ContratadoConvenio contratadoConvenio, out byte[] pdfByteArray, out string sequencialTransacao)
        {
            try
            {
                Report(xmlElegibilidade, contratadoConvenio);
                // Closing writes the rest of the PDF into _output, so the array taken afterwards
                // is a complete file.
                _doc.Close();
                pdfByteArray = _output.ToArray();
                sequencialTransacao = xmlElegibilidade.SequencialTransacao;
            }
            catch (Exception e)
            {
                pdfByteArray = _output.ToArray();
                sequencialTransacao = string.Empty;
                _mensagens.Add(e.Message + " - " + e.InnerException);
                return false;
            }

            return true;
        }

        private void Report(XmlElegibilidade xmlElegibilidade, ContratadoConvenio contratadoConvenio)
        {
            //Image logo
            string basePasth = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            // When the parameter is blank, the logos are skipped and only text is drawn.
            if (!string.IsNullOrWhiteSpace(basePasth))
            {
                // A missing image file throws here, which makes GerarPdf return false.
                var logoDaldaren = Image.GetInstance(basePasth + "/daldaren" + contratadoConvenio.Convenio.NomeLogo + ".png");
                logoDaldaren.ScalePercent(40f);
                logoDaldaren.SetAbsolutePosition(15f, 785f);
                _doc.Add(logoDaldaren);

                var logoAns = Image.GetInstance(basePasth + "/ans" + contratadoConvenio.Convenio.NomeLogo + ".png");
                logoAns.ScalePercent(50f);
                logoAns.SetAbsolutePosition(493f, 795f);
                _doc.Add(logoAns);
            }

            //titulo
            _ct.SetSimpleColumn(new Phrase(new Chunk("COMPROVANTE DE ELEGIBILIDADE", FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12, Font.NORMAL))), 0, 815, 595, 50, 15, Element.ALIGN_CENTER);
            // The title column spans the full 595-point page width, with Y running from 50 to 815,
            // and the text is centered.
            _ct.Go();
            //Cabecalho
            NovaLinha();
            // The first row holds three 100-point boxes at Y 745: X 10–110, 117–217 and 224–324.
            NovoCampo(100, "Registro ANS", contratadoConvenio.Convenio.RegistroAns);
            NovoCampo(100, "Data de Emissão", DateTime.Now.ToString("dd/MM/yyyy"));
            NovoCampo(100, "Nº Sequencial Transação", xmlElegibilidade.SequencialTransacao);
            NovaLinha();
            NovoCampo(100, "Nº da Carteira", xmlElegibilidade.NumeroCarteira ?? "");
            NovoCampo(100, "Validade da Carteira", xmlElegibilidade.ValidadeCarteira?.ToString("dd/MM/yyyy") ?? "");
            // This row sits at Y 717, which is 745 − 3 − 15 − 10.
            NovoCampo(250, "Nome do Beneficiário", xmlElegibilidade.NomeBeneficiario ?? "");
            NovoCampo(100, "N° CNS", xmlElegibilidade.NumeroCns ?? "");
            NovaLinha();
            NovoCampo(150, "Cód. Contratado na Operadora", contratadoConvenio.CodigoNaOperadora);
            // The third row, at Y 689, holds boxes at X 10–160 and 167–581.
            NovoCampo(414, "Nome do Contratado", contratadoConvenio.Contratado.Nome);

            // The status row, at Y 661, is plain text with no box.
            NovaLinha();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 6);
            _cb.SetTextMatrix(205, _posYInicioAtual + 5);
            _cb.ShowText("STATUS DA ELEGIBILIDADE:");

            #region cor segundo mensagem
            BaseColor cor;
            string mensagem;
            // Empty or whitespace refusal reasons mean the beneficiary is eligible.
            if (string.IsNullOrWhiteSpace(xmlElegibilidade.MotivosNegativa))
            {
                cor = new BaseColor(1, 130, 72);
                mensagem = "ELEGÍVEL PARA ATENDIMENTO";
            }
            else
            {
                cor = BaseColor.Red;
                mensagem = "NÃO ELEGÍVEL PARA ATENDIMENTO";
            }
            #endregion

            _cb.SetColorFill(cor);
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 6);
            _cb.SetTextMatrix(295, _posYInicioAtual + 5);
            _cb.ShowText(mensagem);
            _cb.EndText();

            // For an eligible result, nothing is drawn below the status.
            if (string.IsNullOrWhiteSpace(xmlElegibilidade.MotivosNegativa)) return;

            // The reasons are centered in a column that starts at the status row's Y and runs down
            // to Y 50.
            _ct.SetSimpleColumn(new Phrase(new Chunk(xmlElegibilidade.MotivosNegativa, FontFactory.GetFont(FontFactory.HELVETICA, 6, Font.NORMAL))), 0, _posYInicioAtual, 595, 50, 15, Element.ALIGN_CENTER);
            _ct.Go();
        }

        private void NovoCampo(int tamanho, String titulo, String valor)
        {
            // The first box in a row starts at X 10, and each later box starts 7 points after the
            // previous one ends.
            int posXInicio = _posXFimObjectoAnterior == 0 ? MarginPagina : _posXFimObjectoAnterior + MargemTabela;
            _cb.Rectangle(posXInicio, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            // The title sits 18 points above the box bottom, 3 points over the top edge of the
            // 15-point box, and the value is drawn 5 up and 5 in.
            _cb.SetTextMatrix(posXInicio, _posYInicioAtual + 18);
            _cb.ShowText(titulo);
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(posXInicio + 5, _posYInicioAtual + 5);
            _cb.ShowText(valor);
            _cb.EndText();

            _posXFimObjectoAnterior = posXInicio + tamanho;
        }

        /// <summary>
        /// The first call sets Y to 745, and each later call moves down 28 points (3 + 15 + 10). It
        /// also resets X so the next box starts at the margin.
        /// </summary>
        private void NovaLinha()
        {
            // Verificando se eh a 1 entrada de objetos na coluna
            _posYInicioAtual = _posYInicioAtual == 0 ? 745 : _posYInicioAtual - Divisor - AlturaTabela - MarginPagina;
            _posXFimObjectoAnterior = 0;
        }

        private const int PosYMax = 780;
        private const int AlturaTabela = 15;
        private const int MargemTabela = 7;
        private const int Divisor = 3;
        private const int MarginPagina = 10;

    }
}
