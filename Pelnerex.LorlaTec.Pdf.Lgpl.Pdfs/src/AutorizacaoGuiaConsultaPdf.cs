/*
 * Builds a one-page PDF receipt for a consultation guide from an Atendimento. The constructor
 * opens the document and takes its direct content, and GerarPdf runs Report and then closes the
 * document, so each instance yields one PDF. Report lays out rows of labelled boxes: NovaLinha
 * moves the row cursor _posYInicioAtual down and resets _posXFimObjectoAnterior, then each
 * NovoCampo call places its box right after the previous one. NovaLinha must come before a row's
 * first NovoCampo, because the boxes take their vertical position from the cursor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class AutorizacaoGuiaConsultaPdf
    {
        /// <summary>
        /// Row geometry in points: the first row starts at 780 minus (15 + 7 + 3 + 10), which is
        /// 745, and each later row sits 28 lower.
        /// </summary>
        private const int PosYMax = 780;
        private const int AlturaTabela = 15;
        private const int MargemTabela = 7;
        private const int Divisor = 3;
        private const int MarginPagina = 10;

        /// <summary>
        /// Cursor shared by NovaLinha and NovoCampo; a 0 in either field means the start of a row
        /// or no row yet.
        /// </summary>
        private int _posXFimObjectoAnterior;
        private int _posYInicioAtual;

        private readonly Document _doc;
        private readonly MemoryStream _output;
        private readonly PdfContentByte _cb;
        private readonly IList<string> _mensagens;

        public AutorizacaoGuiaConsultaPdf()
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
        /// Returns true with the finished bytes, or false with whatever _output holds at that
        /// point, and appends the exception message plus its inner exception to _mensagens.
        /// </summary>
        public bool GerarPdf(Atendimento atendimento, out byte[] pdfByteArray)
        {
            try
            {
                Report(atendimento.GuiaConsulta);
                _doc.Close();
                pdfByteArray = _output.ToArray();
                return true;
            }
            catch (Exception ex)
            {
                pdfByteArray = _output.ToArray();
                _mensagens.Add((ex.Message + " - " + ex.InnerException));
                return false;
            }
        }

        void Report(GuiaConsulta guiaConsulta)
        {
            // Logos are drawn only when the ApiMapPath parameter is set. Each file name joins that
            // path, a fixed prefix and the insurer's NomeLogo, and a missing file throws, which
            // GerarPdf turns into a false result.
            var mapPath = Fenbetec.Dominio.Servicos.ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");

            if (!String.IsNullOrWhiteSpace(mapPath))
            {
                var imagem = iTextSharp.text.Image.GetInstance(mapPath + "/daldaren" + guiaConsulta.BeneficiarioConvenio.Convenio.NomeLogo + ".png");
                imagem.ScalePercent(40);
                imagem.SetAbsolutePosition(15, 785);
                _doc.Add(imagem);

                var imagem2 = iTextSharp.text.Image.GetInstance(mapPath + "/ans" + guiaConsulta.BeneficiarioConvenio.Convenio.NomeLogo + ".png");
                imagem2.ScalePercent(50);
                imagem2.SetAbsolutePosition(493, 795);
                _doc.Add(imagem2);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(210, 800);
            _cb.ShowText("COMPROVANTE DE GUIA");
            _cb.EndText();

            // Y of the signature line; it drops by 30 when the denial row is added, so the line
            // stays below that extra row.
            var posYMaximo = 650;

            NovaLinha();
            // Widths and 7-point gaps put these fields at x 10, 283, 360, 437 and 514, with the
            // last ending at 584, the same right edge as the other rows.
            NovoCampo(266, "Beneficiário", (guiaConsulta.BeneficiarioConvenio.NumeroCartao + "  " + guiaConsulta.BeneficiarioConvenio.Beneficiario.Nome).Truncate(65));
            NovoCampo(70, "Senha Operadora", guiaConsulta.NumeroGuiaOperadora ?? "");
            NovoCampo(70, "Nº Transação", guiaConsulta.SequencialTransacao);
            NovoCampo(70, "Data Autorização", guiaConsulta.DataAutorizacao?.ToString("dd/MM/yyyy") ?? "");
            NovoCampo(70, "Data Validade", guiaConsulta.DataValidade?.ToString("dd/MM/yyyy") ?? "");

            NovaLinha();
            NovoCampo(200, "Contratado Solicitante", (guiaConsulta.ContratadoConvenio.CodigoNaOperadora + " " + guiaConsulta.ContratadoConvenio.Contratado.Nome).Truncate(50));
            NovoCampo(180, "Profissional Executante", ((UsuarioMed)guiaConsulta.ProfissionalExecutante).Nome.Truncate(44) ?? "");
            NovoCampo(180, "Especialidade", guiaConsulta.CboProfissionalExecutante.Descricao.Truncate(44));

            NovaLinha();
            NovoCampo(574, "Procedimento", (guiaConsulta.Procedimento.Sinonimo).Truncate(158));

            if (guiaConsulta.TemGlosa)
            {
                NovaLinha();
                // At the start of a row this overload uses the given x plus the 7-point gap, so
                // the box runs from 47 to 583.
                NovoCampo(40, 536, "Motivo da Negativa", (guiaConsulta.StatusGlosa.GlosaDescricaoWs));
                posYMaximo -= 30;
            }

            NovaLinha();

            _cb.Stroke();
            _cb.MoveTo(175, posYMaximo);
            _cb.LineTo(420, posYMaximo);
            _cb.ClosePathStroke();

            _cb.BeginText();
            // No font is set here, so the name uses the font last set by NovoCampo, Helvetica at 7
            // points.
            _cb.SetTextMatrix(230, posYMaximo - MarginPagina);

            _cb.ShowText((guiaConsulta.Beneficiario.Nome));
            _cb.EndText();

        }

        /// <summary>
        /// Draws one 15-point-high box at the row cursor, puts its title in 5-point bold just above
        /// the box at y + 18 and the value in 7-point text inside it at y + 5, then records the
        /// right edge for the next field.
        /// </summary>
        void NovoCampo(int tamanho, string titulo, string valor)
        {

            int posX;
            //Quando estiver no inicio da linha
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
        /// Draws exactly as the other overload does; posX is used only for the first field of a row
        /// and ignored otherwise.
        /// </summary>
        void NovoCampo(int posX, int tamanho, string titulo, string valor)
        {
            //Quando estiver no inicio da linha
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
        /// The first call gives 745; each later call subtracts 3, 15 and 10, giving 717, 689, 661
        /// and so on.
        /// </summary>
        void NovaLinha()
        {
            //O controle primeiro linha
            if (_posYInicioAtual == 0)
                _posYInicioAtual = (PosYMax - (AlturaTabela + MargemTabela + Divisor + MarginPagina));
            else
                _posYInicioAtual = ((_posYInicioAtual - Divisor) - AlturaTabela) - MarginPagina;

            _posXFimObjectoAnterior = 0;
        }
    }
}
