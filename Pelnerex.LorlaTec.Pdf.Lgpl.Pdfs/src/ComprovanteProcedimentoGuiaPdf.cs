/*
 * Builds a portrait A4 receipt for a GuiaSpSadt as an array of PDF bytes. The top section is a
 * block of labelled boxes with beneficiary, authorization and requester data. Below it comes a
 * list of procedures with requested and authorized quantities. The constructor opens the document;
 * GerarPdf runs Report, CabecalhoProcedimentos and Procedimentos in that order and then closes the
 * document, so each instance yields one PDF. Report places boxes with two cursors advanced by
 * NovaLinha and NovoCampo. The procedure list uses the separate altura cursor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// _doc and _cb belong to each instance, so every instance builds its own document.
    /// </summary>
    internal class ComprovanteProcedimentoGuiaPdf
    {
        /// <summary>
        /// All values are in points: PosYMax anchors the first box row, AlturaTabela is the box
        /// height, MargemTabela is the gap between boxes, Divisor is part of the row step, and
        /// MarginPagina is the x of each row's first box.
        /// </summary>
        private const int PosYMax = 780;
        private const int AlturaTabela = 17;
        private const int MargemTabela = 7;
        private const int Divisor = 5;
        private const int MarginPagina = 10;

        // Locais
        private int _posXFimObjectoAnterior;

        private int _posYInicioAtual;
        private Document _doc;
        private readonly MemoryStream _output;
        private PdfContentByte _cb;
        private readonly IList<string> _mensagens;

        public ComprovanteProcedimentoGuiaPdf()
        {
            _mensagens = new List<string>();

            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Comprovante de Guia");
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();

            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);
        }

        /// <summary>
        /// On failure the document is not closed, so the bytes are whatever the stream holds so
        /// far. The exception text goes to _mensagens.
        /// </summary>
        public bool GerarPdf(GuiaSpSadt guiaSpSadt, out byte[] pdfByteArray)
        {
            try
            {
                Report(guiaSpSadt);
                CabecalhoProcedimentos();
                Procedimentos(guiaSpSadt);
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception e)
            {
                pdfByteArray = _output.ToArray();
                _mensagens.Add(e.Message + " - " + e.InnerException?.ToString());
                return false;
            }
        }

        /// <summary>
        /// 675 puts the procedure headings just under the box rows; Procedimentos moves the cursor
        /// down 18 per item.
        /// </summary>
        private int altura = 675;

        private void Report(GuiaSpSadt guiaSpSadt)
        {
            _cb.Rectangle(10, 20, 575, 670);
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);

            var caminho = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!string.IsNullOrWhiteSpace(caminho))
            {
                var image = Image.GetInstance(caminho + "/daldaren" + guiaSpSadt.BeneficiarioConvenio.Convenio.NomeLogo + ".png");
                image.ScalePercent(40f);
                image.SetAbsolutePosition(15f, 785f);
                _doc.Add(image);

                var image2 = Image.GetInstance(caminho + "/ans" + guiaSpSadt.BeneficiarioConvenio.Convenio.NomeLogo + ".png");
                image2.ScalePercent(50f);
                image2.SetAbsolutePosition(493, 795);
                _doc.Add(image2);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(210, 800);
            _cb.ShowText("COMPROVANTE DE GUIA");
            _cb.EndText();

            NovaLinha();

            // The widths 266, 70, 70, 70 and 70 with 7-point gaps place the boxes at x 10, 283,
            // 360, 437 and 514.
            NovoCampo(266, "Beneficiário", (guiaSpSadt.BeneficiarioConvenio.NumeroCartao + "  " + guiaSpSadt.BeneficiarioConvenio.Beneficiario.Nome).Truncate(65));
            NovoCampo(70, "Senha Operadora", guiaSpSadt.NumeroGuiaOperadora ?? "");
            NovoCampo(70, "Nº Transação", guiaSpSadt.SequencialTransacao);
            NovoCampo(70, "Data Autorização", guiaSpSadt.DataAutorizacao?.ToString("dd/MM/yyyy") ?? "");
            NovoCampo(70, "Data Validade", guiaSpSadt.DataValidade?.ToString("dd/MM/yyyy") ?? "");

            NovaLinha();

            NovoCampo(200, "Contratado Solicitante", (guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora + " " + guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome).Truncate(50));
            // The cast throws if ProfissionalSolicitante is not a UsuarioMed, and GerarPdf then
            // returns false.
            NovoCampo(180, "Profissional Executante", ((UsuarioMed)guiaSpSadt.ProfissionalSolicitante).Nome.Truncate(44) ?? "");
            NovoCampo(180, "Especialidade", guiaSpSadt.CboProfissionalSolicitante.Descricao.Truncate(44));

            NovaLinha();
        }

        /// <summary>
        /// A row's first box starts at MarginPagina; each later box starts MargemTabela after the
        /// previous one. The title sits 23 points above the box bottom, clearing its 17-point
        /// height, and the value is inset 5 points. The right edge is stored for the next call.
        /// </summary>
        private void NovoCampo(int tamanho, string titulo, string valor)
        {
            var x = _posXFimObjectoAnterior == 0 ? MarginPagina : _posXFimObjectoAnterior + MargemTabela;
            _cb.Rectangle(x, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 6);
            _cb.SetTextMatrix(x, _posYInicioAtual + 23);
            _cb.ShowText(titulo);

            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(x + 5, _posYInicioAtual + 5);
            _cb.ShowText(valor);
            _cb.EndText();

            _posXFimObjectoAnterior = x + tamanho;
        }

        /// <summary>
        /// The first call places the row at 743 (780 - 37). Each later call steps down 35 (5 + 17 +
        /// 13), giving 708 and then 673, and resets x to the margin.
        /// </summary>
        private void NovaLinha()
        {
            _posYInicioAtual = _posYInicioAtual == 0 ? PosYMax - 37 : _posYInicioAtual - Divisor - AlturaTabela - 13;
            _posXFimObjectoAnterior = 0;
        }

        private void CabecalhoProcedimentos()
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(20, altura);
            _cb.ShowText("Procedimento");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(430, altura);
            _cb.ShowText("Quant. Solicitada");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(510, altura);
            _cb.ShowText("Quant. Autorizada");
            _cb.EndText();
        }

        /// <summary>
        /// fim counts the items on the current page. Page 1 takes indices 0 to 34: 35 rows from 675
        /// down to 45. A page break resets fim to 0 and then to -7, so later pages take 42 rows (-7
        /// to 34) from 800 down to 44, under a taller border and repeated headings.
        /// </summary>
        private void Procedimentos(GuiaSpSadt guiaSpSadt)
        {
            var fim = -1;

            foreach (ProcedimentoSolicitado item in guiaSpSadt.ProcedimentosSolicitados)
            {
                fim++;
                if (fim > 34)
                {
                    fim = 0;
                    _doc.NewPage();
                    altura = 800;
                    _cb.Rectangle(10, 20, 575, 800);
                    _cb.Stroke();
                    _cb.SetColorStroke(BaseColor.Black);
                    CabecalhoProcedimentos();
                    fim -= 7;
                }

                altura -= 18;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
                _cb.SetTextMatrix(20, altura);
                _cb.ShowText(item.Procedimento.Codigo + " - " + item.Procedimento.Descricao.Truncate(95));
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
                _cb.SetTextMatrix(455, altura);
                _cb.ShowText(item.QuantidadeSolicitada.ToString());
                _cb.EndText();

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
                _cb.SetTextMatrix(535, altura);
                _cb.ShowText(item.QuantidadeAutorizada.ToString());
                _cb.EndText();

                // Each row gets an underline 5 points below its baseline under all three columns.
                _cb.MoveTo(20, altura - 5);
                _cb.LineTo(400, altura - 5);
                _cb.ClosePathStroke();

                _cb.MoveTo(430, altura - 5);
                _cb.LineTo(490, altura - 5);
                _cb.ClosePathStroke();

                _cb.MoveTo(510, altura - 5);
                _cb.LineTo(570, altura - 5);
                _cb.ClosePathStroke();
            }
        }
    }
}
