/*
 * Produces a protocol receipt PDF that prints the same protocol report twice. The constructor
 * creates and opens the A4 document and its drawing surfaces, and GerarPdf fills and closes it, so
 * each instance yields one PDF. Report lays out the title, logos, field boxes, message and reply
 * boxes and signature footer from a shared vertical cursor. NovaLinha moves that cursor down a
 * row, and NovoCampo places boxes left to right along it. Short texts put both copies on one page
 * separated by a cut line, and long ones give each copy its own page.
 */
using System.Collections.Generic;
using System.IO;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using System;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    public class ProtocoloPdf
    {
        private const int AlturaTabela = 15;
        private const int MargemTabela = 7;
        private const int Divisor = 3;
        private const int MarginPagina = 10;

        #region Propriedades
        /// <summary>
        /// Right edge of the last box on the current row; 0 means the row is empty and the next box
        /// starts at the page margin.
        /// </summary>
        private int _posXFimObjectoAnterior;
        /// <summary>
        /// Vertical cursor shared by all drawing methods; they read it, and most of them move it
        /// downward.
        /// </summary>
        private int _posYInicioAtual;
        private readonly Document _doc;
        private readonly MemoryStream _output;
        private readonly PdfContentByte _cb;
        /// <summary>
        /// Receives the message and inner exception of a failure caught by GerarPdf.
        /// </summary>
        public readonly IList<string> Mensagens;
        private readonly ColumnText _ct;

      
        private string _tipoSolicitanteProtocoloTraduzido;

        #endregion
        public ProtocoloPdf()
        {
            this.Mensagens = new List<string>();

            _doc = new Document(PageSize.A4, 30, 30, 50, 30);
            _output = new MemoryStream();
            var writer = PdfWriter.GetInstance(_doc, _output);
            _doc.AddTitle("Comprovante de Protocolo");
            _doc.AddAuthor("Pelnerex Tecnologia");
            _doc.Open();

            _cb = writer.DirectContent;
            _cb.SetLineWidth(0.5f);

            _ct = new ColumnText(_cb);
        }

        #region Métodos

        /// <summary>
        /// Returns true with the finished PDF. It returns false with the bytes written up to the
        /// failure, since the catch path reads the stream without closing the document.
        /// </summary>
        public bool GerarPdf(ProtocoloBeneficiarioView protocolo, string tipoSolicitanteProtocoloTraduzido,out byte[] pdfByteArray)
        {
            _tipoSolicitanteProtocoloTraduzido = tipoSolicitanteProtocoloTraduzido;
            try
            {
                bool paginaUnica;
                // More than 750 characters in Mensagem or Resposta switches to the two-page layout
                // with taller text boxes. A null Resposta makes the lifted comparison false, so
                // Mensagem alone decides; a null Mensagem throws and ends in the catch branch.
                if (protocolo.Mensagem.Length > 750 || protocolo.Resposta?.Length > 750)
                {
                    paginaUnica = false;
                }
                else
                {
                    paginaUnica = true;
                }

                // The first copy starts at y 785, near the top of the page.
                _posYInicioAtual = 785;
                Report(protocolo, paginaUnica);

                if (paginaUnica)
                {
                    // On a single page, a dashed cut line at y 445 separates the copies, and the
                    // second copy starts lower, at 375.
                    _cb.BeginText();
                    _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
                    _cb.SetTextMatrix(10, 445);
                    _cb.ShowText("_ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _");
                    _cb.EndText();
                    _posYInicioAtual = 375;
                }
                else
                {
                    // In the two-page layout the first page gets its own footer before the page
                    // break, and the final Rodape call covers the last page in both layouts.
                    Rodape(protocolo.ConvenioRodapeRelatorio);
                    _doc.NewPage();
                    _posYInicioAtual = 785;
                }

                Report(protocolo, paginaUnica);

                Rodape(protocolo.ConvenioRodapeRelatorio);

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

        private void Rodape(string rodapeRelatorio)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            // Footer text goes at the bottom-left, and the print timestamp at x 480 uses
            // DateTime.Now, so it shows the local clock at generation time.
            _cb.SetTextMatrix(10, 10);
            _cb.ShowText(rodapeRelatorio ?? "");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(480, 10);
            _cb.ShowText("Impressão: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            _cb.EndText();
        }

        /// <summary>
        /// Draws one copy of the report from the current cursor. The title shows
        /// NumeroProtocoloOrigem when it is not blank, otherwise NumeroProtocolo. Starting at 785,
        /// the margin step gives 775 and the first NovaLinha 747 for the requester and date boxes.
        /// The following rows are 719 for Assunto and 691 for type and status. The next NovaLinha
        /// gives 663, raised by 18 to 681 for the Mensagem label and text.
        /// </summary>
        private void Report(ProtocoloBeneficiarioView protocolo, bool paginaUnica)
        {
            //Document : Titulo com o número do protocolo
            _ct.SetSimpleColumn(new Phrase(new Chunk("PROTOCOLO DE ATENDIMENTO Nº " + (string.IsNullOrWhiteSpace(protocolo.NumeroProtocoloOrigem) ? 
                    protocolo.NumeroProtocolo : protocolo.NumeroProtocoloOrigem), FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12, Font.NORMAL))),
                17, _posYInicioAtual + 30, 570,
                50, 15, Element.ALIGN_CENTER);
            _ct.Go();
           
            var pastaImg = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!string.IsNullOrWhiteSpace(pastaImg))
            {
                var imagem = Image.GetInstance($"{pastaImg}/daldaren{protocolo.ConvenioNomeLogo}.png");
                imagem.ScalePercent(40);
                imagem.SetAbsolutePosition(15, _posYInicioAtual);
                _doc.Add(imagem);

                var ansImg = Image.GetInstance($"{pastaImg}/ans{protocolo.ConvenioNomeLogo}.png");
                ansImg.ScalePercent(50);
                ansImg.SetAbsolutePosition(493, _posYInicioAtual+10);
                _doc.Add(ansImg);
            }

            _posYInicioAtual -= MarginPagina;
            //Primeiro Campo
            NovaLinha();
            // The requester text is the translated type plus a dash when given, then the card
            // number and beneficiary name when a card number exists, otherwise the CpfCnpj and
            // NomeSolicitante. Widths 482 and 85 plus the 7-point gap end at x 584, the same right
            // edge as the 574-wide Assunto box.
            NovoCampo(482, "Solicitante (Tipo / Carteirinha ou CPF ou CNPJ / Nome)",
                (_tipoSolicitanteProtocoloTraduzido == null ? string.Empty : _tipoSolicitanteProtocoloTraduzido + " - ") + (protocolo.NumeroCartaoBeneficiario != null
                    ? protocolo.NumeroCartaoBeneficiario + "  " + protocolo.NomeBeneficiario : protocolo.CpfCnpj + " " + protocolo.NomeSolicitante));

            NovoCampo(85, "Data Solicitação", protocolo.DataInclusao.ToString("dd/MM/yyyy HH:mm:ss"));

            NovaLinha();
            NovoCampo(574, "Assunto", protocolo.Assunto ?? "");

            NovaLinha();

            var tipoProtocolo = protocolo.TipoProtocolo.GetDescription();
            var categoriaProtocolo = protocolo.CategoriaProtocolo.GetDescription();

            NovoCampo(230, "Tipo/Categoria Protocolo", tipoProtocolo + " - " + categoriaProtocolo);
            NovoCampo(337, "Status Protocolo", protocolo.StatusProtocolo + " - " + protocolo.UltimaAlteracao);

            //title
            NovaLinha();

            // Raising the cursor by 18 puts the Mensagem label where a box title would sit, and
            // the text column starts at that same height.
            _posYInicioAtual += 18;
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(10, _posYInicioAtual);
            _cb.ShowText("Mensagem");
            _cb.EndText();

            _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.Mensagem.RemoveQuebraDeLinhaOuEspaco(" "), FontFactory.GetFont(FontFactory.HELVETICA, 7, Font.NORMAL))), 17, _posYInicioAtual, 570,
                50, 15, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            int alturaTabela;
            // The text box is 85 points tall on a single page and 250 in the two-page layout. With
            // the label at 681, the Mensagem box spans y 593–678 or 428–678.
            if (paginaUnica)
            {
                alturaTabela = 85;
            }
            else
            {
                alturaTabela = 250;
            }

            _posYInicioAtual = _posYInicioAtual - alturaTabela - Divisor;
            _cb.Rectangle(10, _posYInicioAtual, 574, alturaTabela);
            _cb.Stroke();

            //Resposta
            if (!string.IsNullOrWhiteSpace(protocolo.Resposta))
            {
                // Resposta is drawn only when it is not blank, 10 points below the Mensagem box
                // and in a box of the same height. Without it, the footer follows the Mensagem box
                // directly.
                _posYInicioAtual -= MarginPagina;
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
                _cb.SetTextMatrix(10, _posYInicioAtual);
                _cb.ShowText("Resposta");
                _cb.EndText();

                _ct.SetSimpleColumn(new Phrase(new Chunk(protocolo.Resposta.RemoveQuebraDeLinhaOuEspaco(" "), FontFactory.GetFont(FontFactory.HELVETICA, 7, Font.NORMAL))), 17, _posYInicioAtual, 570,
                    50, 15, Element.ALIGN_JUSTIFIED);
                _ct.Go();

                _posYInicioAtual = _posYInicioAtual - alturaTabela - Divisor;
                _cb.Rectangle(10, _posYInicioAtual, 574, alturaTabela);
                _cb.Stroke();

            }

            //Footer
            _posYInicioAtual -= 7;
            // The signature line sits 7 points below the last box, and the requester's name 9
            // points below that, with GrauRelacionamento in parentheses when present.
            _ct.SetSimpleColumn(new Phrase(new Chunk("___________________________________________________________", FontFactory.GetFont(FontFactory.HELVETICA, 7, Font.NORMAL))), 17,
                _posYInicioAtual, 570, 50, 15, Element.ALIGN_CENTER);
            _ct.Go();
            _posYInicioAtual -= 9;
            _ct.SetSimpleColumn(new Phrase(new Chunk("Solicitante: " + protocolo.NomeSolicitante + (protocolo.GrauRelacionamento == null ?"":" ("+ protocolo.GrauRelacionamento+")"), FontFactory.GetFont(FontFactory.HELVETICA, 7, Font.NORMAL))), 17,
                 _posYInicioAtual, 570, 50, 15, Element.ALIGN_CENTER);
            _ct.Go();

            if (protocolo.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario)
            {
                if (protocolo.TipoBeneficiario != TipoBeneficiario.Operadora)
                {
                    // The ANS notice is placed 70 points lower and printed only when a beneficiary
                    // files the protocol and is not the operator's own.
                    _posYInicioAtual -= 70;
                    _ct.SetSimpleColumn(new Phrase(new Chunk("A " + protocolo.ConvenioRazaoSocial + " é mera prestadora de serviço. Registro da operadora contratada na ANS nº " + protocolo.RegistroAnsOrigem + ".", FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7, Font.NORMAL))), 17,
                        _posYInicioAtual, 570, 50, 15, Element.ALIGN_CENTER);
                    _ct.Go();
                }
            }
        }

        /// <summary>
        /// Draws one labelled box of width tamanho on the current row. The first box starts at the
        /// 10-point margin, and each later one starts 7 points after the previous box's right edge.
        /// The 5-point bold title goes 18 points above the box bottom, just over its 15-point
        /// height, and the 7-point value 5 points up and 5 in. Example: a 482 box at x 10 ends at
        /// 492, so the next box starts at 499.
        /// </summary>
        private void NovoCampo(int tamanho, string titulo, string valor)
        {
            int posX;
            if (_posXFimObjectoAnterior == 0)
            {
                posX = MarginPagina;
            }
            else
            {
                posX = _posXFimObjectoAnterior + MargemTabela;
            }

            _cb.Rectangle(posX, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 5);
            _cb.SetTextMatrix(posX, _posYInicioAtual + 18);
            _cb.ShowText(titulo);
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 7);
            _cb.SetTextMatrix(posX + 5, _posYInicioAtual + 5);
            _cb.ShowText(valor);
            _cb.EndText();

            _posXFimObjectoAnterior = posX + tamanho;
        }

        /// <summary>
        /// Moves the cursor down by 3 + 15 + 10 = 28 points, leaving room for a box and its title
        /// above. It also clears the row's x position so the next NovoCampo starts at the margin.
        /// </summary>
        private void NovaLinha()
        {
            _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela - MarginPagina;
            _posXFimObjectoAnterior = 0;
        }
        #endregion
    }
}
