/*
 * Builds an A4 PDF receipt for an SP/SADT guide using iTextSharp, drawing everything at absolute
 * coordinates on the writer's direct content. The constructor opens the document over an in-memory
 * stream, and GerarPdf then runs Report and closes it. Report lays out rows of labelled boxes
 * through NovoCampo and NovaLinha, which share the current row height and the right edge of the
 * last box. It lists the procedures selected by the filter and ends with a signature line.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Servicos;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class AutorizacaoGuiaSpSadtPdf
    {
        /// <summary>
        /// Y coordinates are PDF points measured upward from the bottom of the page.
        /// </summary>
        private const int PosYMax = 780;
        private const int AlturaTabela = 15;
        private const int MargemTabela = 7;
        private const int Divisor = 3;
        private const int MarginPagina = 10;
        /// <summary>
        /// Zero means the next box is the first one in its row.
        /// </summary>
        private int _posXFimObjectoAnterior;
        /// <summary>
        /// Zero means no row has been started yet; see NovaLinha.
        /// </summary>
        private int _posYInicioAtual;
        private readonly Document _doc;
        private readonly System.IO.MemoryStream _output;
        private readonly PdfContentByte _cb;
        private readonly IList<string> _mensagens;
        private readonly GuiaSpSadt guiaSpSadt;
        private readonly ServicoGuiaSpSadt _servicoGuiaSpSadt;
        private Filtro _filtro;

        public AutorizacaoGuiaSpSadtPdf()
        {
            _mensagens = new List<string>();
            // The document must stay open until GerarPdf closes it, because every drawing call
            // writes into this open document.
            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new System.IO.MemoryStream();
            var pdfwriter = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Comprovante de Guia");
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();
            _cb = pdfwriter.DirectContent;
            _cb.SetLineWidth(0.5f);
        }

        /// <summary>
        /// Returns true with the finished PDF bytes. On any exception it stores the message in
        /// _mensagens and returns false, and the bytes are whatever was written before the document
        /// was closed.
        /// </summary>
        public bool GerarPdf(GuiaSpSadt guiaSpSadt, out byte[] pdfByteArray)
        {
            try
            {
                Report(guiaSpSadt, _filtro);
                // Closing finishes the PDF in the stream, so ToArray must come after it.
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception e)
            {
                pdfByteArray = _output.ToArray();
                _mensagens.Add(e.Message + " - " + e.InnerException);
                return false;
            }
        }


        private void Report(GuiaSpSadt guiaSpSadt, Filtro filtro)
        {
            var apiMapPath = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            // The logos are drawn only when the ApiMapPath parameter is set; the rest of the
            // layout does not depend on them.
            if (!string.IsNullOrWhiteSpace(apiMapPath))
            {
                #region Logo

                var imgDaldaren = Image.GetInstance(apiMapPath + "/daldaren" + guiaSpSadt.BeneficiarioConvenio.Convenio.NomeLogo + ".png");
                imgDaldaren.ScalePercent(40f);
                imgDaldaren.SetAbsolutePosition(15f, 785f);
                _doc.Add(imgDaldaren);

                var imgAns = Image.GetInstance(apiMapPath + "/ans" + guiaSpSadt.BeneficiarioConvenio.Convenio.NomeLogo + ".png");
                imgAns.ScalePercent(50f);
                imgAns.SetAbsolutePosition(493f, 795f);
                _doc.Add(imgAns);

                #endregion Logo
            }
            #region Titulo

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(210, 800);
            _cb.ShowText("COMPROVANTE DE GUIA");
            _cb.EndText();
            // The first call sets the first row to Y 745, just below the title at 800.
            NovaLinha();

            #endregion

            #region Identificacao beneficiario

            // With an empty row this box starts at X 10 and ends at 276, so the next box starts at
            // 283 and ends at 353.
            NovoCampo(266, "Beneficiário", (guiaSpSadt.BeneficiarioConvenio.NumeroCartao + "  " + guiaSpSadt.BeneficiarioConvenio.Beneficiario.Nome).Truncate(65));
            NovoCampo(70, "Senha Operadora", guiaSpSadt.NumeroGuiaOperadora??"");
            NovoCampo(70, "Nº Transação", guiaSpSadt.SequencialTransacao);
            NovoCampo(70, "Data Autorização", guiaSpSadt.DataAutorizacao?.ToString("dd/MM/yyyy") ?? "");
            NovoCampo(70, "Data Validade", guiaSpSadt.DataValidade?.ToString("dd/MM/yyyy") ?? "");

            #endregion Identificacao beneficiario
            NovaLinha();

            #region Identificacao Contratado

            NovoCampo(387, "Contratado Solicitante", (guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora + " " + guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome).Truncate(50));
            NovoCampo(180, "Especialidade", guiaSpSadt.CboProfissionalSolicitante.Descricao.Truncate(44));
            NovaLinha();

            #endregion Identificacao Contratado

            var posYGlosa = 680;

            List<ProcedimentoSolicitado> procedimentosSolicitados;
            // Autorizado keeps procedures without a glosa, Negado keeps only those with one, and
            // any other value keeps them all.
            switch (filtro)
            {
                case Filtro.Todos:
                    procedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.ToList();
                    break;

                case Filtro.Autorizado:
                    procedimentosSolicitados =
                        guiaSpSadt.ProcedimentosSolicitados.Where(x => !x.TemGlosa).ToList();
                    break;

                case Filtro.Negado:
                    procedimentosSolicitados =
                        guiaSpSadt.ProcedimentosSolicitados.Where(x => x.TemGlosa).ToList();
                    break;

                default:
                    procedimentosSolicitados = guiaSpSadt.ProcedimentosSolicitados.ToList();
                    break;
            }

            foreach (var procedimentoExecutado in procedimentosSolicitados)
            {
                #region Procedimentos do Atendimento

                NovoCampo(460, "Procedimento", (procedimentoExecutado.Procedimento.Sinonimo).Truncate(140));
                NovoCampo(50, "Qtde. Solicitada", procedimentoExecutado.QuantidadeSolicitada.ToString());
                NovoCampo(50, "Qtde. Autorizada", procedimentoExecutado.QuantidadeAutorizada.ToString());
                #endregion
                // A procedure with a glosa takes a second row for the reason.
                if (procedimentoExecutado.TemGlosa)
                {
                    NovaLinha();
                    NovoCampo(40, 536, "Motivo da Negativa", procedimentoExecutado.StatusGlosa.Glosa.Descricao);
                    NovaLinha();
                    // posYGlosa moves separately from the row cursor: 60 per procedure with a
                    // glosa and 30 per procedure without. One of each gives 680 - 60 - 30 = 590.
                    posYGlosa -= 60;
                }
                else
                {
                    NovaLinha();
                    posYGlosa -= 30;
                }
            }

            NovaLinha();
            // Stroke paints any pending path before the signature line starts a new one.
            _cb.Stroke();
            _cb.MoveTo(175, posYGlosa);
            _cb.LineTo(420, posYGlosa);
            _cb.ClosePathStroke();
            _cb.BeginText();
            // The name is written 10 points below the signature line.
            _cb.SetTextMatrix(230, posYGlosa - MarginPagina);
            _cb.ShowText(guiaSpSadt.Beneficiario.Nome);
            _cb.EndText();
        }

        /// <summary>
        /// Boxes are chained left to right: the first box in a row starts at the page margin, and
        /// each later one starts 7 points after the previous box ends. The label sits 18 points
        /// above the box bottom, just over its 15-point height, and the value is inset by 5 points.
        /// </summary>
        private void NovoCampo(int tamanho, string titulo, string valor)
        {
            int posX;
            if (_posXFimObjectoAnterior == 0)
                posX = MarginPagina;
            else
                posX = _posXFimObjectoAnterior + MargemTabela;
            _cb.Rectangle(posX, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(posX, _posYInicioAtual + 18);
            _cb.ShowText(titulo);
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(posX + 5, _posYInicioAtual + 5);
            _cb.ShowText(valor);
            _cb.EndText();
            _posXFimObjectoAnterior = posX + tamanho;
        }

        /// <summary>
        /// The given X is used only for the first box in a row, shifted by 7, so 40 becomes 47.
        /// Later in a row it is ignored and the box is chained like the other overload.
        /// </summary>
        private void NovoCampo(int posX, int tamanho, string titulo, string valor)
        {
            if (_posXFimObjectoAnterior == 0)
                posX += MargemTabela;
            else
                posX = _posXFimObjectoAnterior + MargemTabela;
            _cb.Rectangle(posX, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 5);
            _cb.SetTextMatrix(posX, _posYInicioAtual + 18);
            _cb.ShowText(titulo);
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(posX + 5, _posYInicioAtual + 5);
            _cb.ShowText(valor);
            _cb.EndText();
            _posXFimObjectoAnterior = posX + tamanho;
        }

        /// <summary>
        /// After the first row, each call moves down by 3 + 15 + 10 = 28 points, so rows sit at
        /// 745, 717, 689. It also resets X so the next box starts at the margin.
        /// </summary>
        private void NovaLinha()
        {
            if (_posYInicioAtual == 0)
                _posYInicioAtual = 745;
            else
                _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela - MarginPagina;
            _posXFimObjectoAnterior = 0;
        }

        public enum Filtro
        {
            Todos = 0,
            Autorizado = 1,
            Negado = 2
        }
    }
}
