/*
 * Builds a landscape A4 PDF report for a batch submission and returns its bytes. GerarPdf first
 * resets the static layout state. It then draws the header and two rows of labelled boxes with the
 * batch data, and lists the guides. When the batch is Processado the guides come from the glosa
 * records, otherwise from the plain guide list. NovaLinha and NovoCampo share a cursor: NovaLinha
 * moves it down and back to the margin, and NovoCampo draws a box there and advances it right.
 * PrintGuias later reuses _posYInicioAtual as its own row cursor.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.Pdf.Dominio;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// All layout state and the document live in static fields, so GerarPdf is synchronized:
    /// concurrent calls run one at a time instead of sharing _doc, _output and _cb.
    /// </summary>
    internal class EnvioLotePdf
    {
        private static int PosYMax;
        private static int AlturaTabela;
        private static int MargemTabela;
        private static int Divisor;
        private static int MarginPagina;
        /// <summary>
        /// Right edge of the last box in the current row; 0 means the row is empty, so the next box
        /// starts at MarginPagina.
        /// </summary>
        private static int _posXFimObjectoAnterior;
        /// <summary>
        /// Bottom y of the current row in PDF points; 0 means no row has been placed yet, which
        /// NovaLinha checks.
        /// </summary>
        private static int _posYInicioAtual;

        private static Document _doc;
        private static MemoryStream _output;
        private static PdfContentByte _cb;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static byte[] GerarPdf(EnvioLote envioLote, IList<GlosaGuiaLote> glosasGuia, IList<GuiaLote> guias, Convenio convenio) 
        {
            try
            {
                _doc = new Document(PageSize.A4.Rotate(), 30f, 30f, 50f, 30f);
                _output = new MemoryStream();

                var writer = PdfWriter.GetInstance(_doc, _output);

                _doc.AddTitle("Relatório Envio do Lote");
                _doc.AddAuthor("Dratarel Tecnologia");

                _doc.Open();

                _cb = writer.DirectContent;

                _cb.SetLineWidth(0.5f);

                PosYMax = 530;
                AlturaTabela = 20;
                MargemTabela = 7;
                Divisor = 3;
                MarginPagina = 10;
                // Zeroing both cursors on each call makes the first NovaLinha measure from PosYMax
                // instead of from the previous report's last position.
                _posXFimObjectoAnterior = 0;
                _posYInicioAtual = 0;


                PrintCabecalho(convenio);

                NovaLinha();                

                // Widths 300, 150, 150 and 200 with 7-point gaps place the boxes at x 10, 317, 474
                // and 631, so the last one ends at 831.
                NovoCampo(300, "Prestador", envioLote.Contratado.Nome ?? "");
                NovoCampo(150, "Nº Lote", envioLote.NumeroLote ?? "");
                NovoCampo(150, "Nº Protocolo", envioLote.NumeroProtocolo ?? "");
                NovoCampo(200, "Data Inclusão", envioLote.CriadoEm?.ToString() ?? "");

                NovaLinha();

                NovoCampo(300, "Nome do Arquivo", envioLote.NomeArquivo ?? "");
                NovoCampo(150, "Status", envioLote.StatusEnvioLote.GetDescription());

                // At width 357 from x 474, the glosa box also ends at 831, lining up with the
                // first row; it is drawn only when a description exists.
                if(!string.IsNullOrWhiteSpace(envioLote.DescricaoGlosa))                
                    NovoCampo(357, "Glosa", envioLote.DescricaoGlosa ?? "");
                
                NovaLinha();
                
                var guiasVm = new List<GuiasVm>();

                // Processado batches get one row per glosa record, using its GuiaLote and
                // description; any other status gets one row per guide with no glosa text.
                if (envioLote.StatusEnvioLote == StatusEnvioLote.Processado)
                    guiasVm = glosasGuia.Select(x => new GuiasVm(x.GuiaLote.NumeroGuiaPrestador, x.GuiaLote.NumeroGuiaOperadora, x.GuiaLote.NumeroCartaoBeneficiario, x.GuiaLote.NomeBeneficiario, x.Descricao)).ToList();
                else
                    guiasVm = guias.Select(x => new GuiasVm(x.NumeroGuiaPrestador, x.NumeroGuiaOperadora, x.NumeroCartaoBeneficiario, x.NomeBeneficiario)).ToList();

                PrintGuias(guiasVm, convenio);
                
                _doc.Close();

                return _output.ToArray();
            }
            catch (Exception e)
            {
                // The exception is logged to the console and rethrown with its original stack
                // trace, so the caller still receives it.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Draws a 20-point-high box of width tamanho at the cursor. The bold 8 pt title sits just
        /// above the box at y + 23, and the 9 pt value is inset 10 points and raised 6. The cursor
        /// then moves to the box's right edge. NovaLinha must have run first so that
        /// _posYInicioAtual is set.
        /// </summary>
        private static void NovoCampo(int tamanho, string titulo, string valor)
        {
            int posicaoX;


            if (_posXFimObjectoAnterior == 0)
                posicaoX = MarginPagina;
            else
                posicaoX = _posXFimObjectoAnterior + MargemTabela;

            _cb.Rectangle(posicaoX, _posYInicioAtual, tamanho, AlturaTabela);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(posicaoX, _posYInicioAtual + 23);
            _cb.ShowText(titulo);

            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 9);
            _cb.SetTextMatrix(posicaoX + 10, _posYInicioAtual + 6);
            _cb.ShowText(valor);
            _cb.EndText();

            _posXFimObjectoAnterior = posicaoX + tamanho;
        }

        /// <summary>
        /// The first call gives 530 - 20 - 20 = 490, and each later call subtracts 3 + 20 + 20 = 43
        /// more (447, 404). The 23-point gap between rows holds the next row's titles.
        /// </summary>
        private static void NovaLinha()
        {

            if (_posYInicioAtual == 0)
                _posYInicioAtual = PosYMax - AlturaTabela - 20;
            else
                _posYInicioAtual = _posYInicioAtual - Divisor - AlturaTabela - 20;

            _posXFimObjectoAnterior = 0;

        }

        /// <summary>
        /// Called again for every new page. The two logos are read from files under the ApiMapPath
        /// parameter, named from fixed prefixes plus convenio.NomeLogo. They are skipped when that
        /// parameter is blank, but the title is drawn either way.
        /// </summary>
        private static void PrintCabecalho(Convenio convenio)
        {
            string mapPath = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");

            if (!string.IsNullOrWhiteSpace(mapPath))
            {
                var img = Image.GetInstance(mapPath + "/daldaren" + convenio.NomeLogo + ".png");
                img.ScalePercent(40);
                img.SetAbsolutePosition(10, 550);

                _doc.Add(img);

                var img2 = Image.GetInstance(mapPath + "/ans" + convenio.NomeLogo + ".png");
                img2.ScalePercent(50);
                img2.SetAbsolutePosition(750, 570);

                _doc.Add(img2);
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 12);
            _cb.SetTextMatrix(302, 550);
            _cb.ShowText("RELATÓRIO DE ENVIO DO LOTE");
            _cb.EndText();

        }

        /// <summary>
        /// Rows are ordered by Beneficiario. contador starts at 4, so the first page, beginning at
        /// y 430, takes 20 rows (counts 5 to 24); its last text baseline is 430 - 400 - 10 = 20.
        /// Each later page restarts at 1 from y 520 and takes 24 rows, ending at 520 - 480 - 10 =
        /// 30.
        /// </summary>
        private static void PrintGuias(List<GuiasVm> guias, Convenio convenio)
        {
            _posYInicioAtual = 430;

            GerarCabecalhoGuias();

            int contador = 4;

            foreach (var guia in guias.OrderBy(x => x.Beneficiario))
            {
                contador++;

                if(contador > 24)
                {
                    contador = 1;
                    
                    _posYInicioAtual = 520;

                    _doc.NewPage();
                    
                    PrintCabecalho(convenio);

                    GerarCabecalhoGuias();
                }

                // The cursor moves down before drawing, so each row's text sits at y - 10 and its
                // underline at y - 13.
                _posYInicioAtual -= 20;

                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA).BaseFont, 8);

                _cb.SetTextMatrix(10, _posYInicioAtual - 10);
                _cb.ShowText(guia.NumeroGuiaPrestador ?? "");
                _cb.SetTextMatrix(80, _posYInicioAtual - 10);
                _cb.ShowText(guia.NumeroGuiaOperadora ?? "");
                _cb.SetTextMatrix(155, _posYInicioAtual - 10);
                _cb.ShowText(guia.Beneficiario.Truncate(55));
                _cb.SetTextMatrix(390, _posYInicioAtual - 10);

                // The glosa is lowercased before title-casing because ToTitleCase leaves
                // all-uppercase words unchanged. It and the beneficiary are truncated to 110 and
                // 55 characters to stay within their columns.
                _cb.ShowText(!string.IsNullOrEmpty(guia.Glosa) ? CultureInfo.CurrentCulture.TextInfo.ToTitleCase(guia.Glosa.ToLower()).Truncate(110) : "");

                // Underlines are gray and span each column's own x range; black is restored
                // afterwards so later lines are not drawn gray.
                _cb.SetColorStroke(BaseColor.Gray);
                _cb.EndText();

                _cb.MoveTo(10, _posYInicioAtual - 13);
                _cb.LineTo(70, _posYInicioAtual - 13);
                _cb.ClosePathStroke();

                _cb.MoveTo(80, _posYInicioAtual - 13);
                _cb.LineTo(145, _posYInicioAtual - 13);
                _cb.ClosePathStroke();

                _cb.MoveTo(155, _posYInicioAtual - 13);
                _cb.LineTo(380, _posYInicioAtual - 13);
                _cb.ClosePathStroke();

                _cb.MoveTo(390, _posYInicioAtual - 13);
                _cb.LineTo(830, _posYInicioAtual - 13);
                _cb.ClosePathStroke();

                _cb.SetColorStroke(BaseColor.Black);
            }


            
        }

        /// <summary>
        /// Draws the section label at the cursor y and the column titles 12 points below it, at the
        /// same x positions that PrintGuias uses for values; the cursor is not moved.
        /// </summary>
        private static void GerarCabecalhoGuias()
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(MarginPagina, _posYInicioAtual);
            _cb.ShowText("Guias");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont(FontFactory.HELVETICA_BOLD).BaseFont, 8);
            _cb.SetTextMatrix(10, _posYInicioAtual - 12);
            _cb.ShowText("Nº G. Prestador");
            _cb.SetTextMatrix(80, _posYInicioAtual - 12);
            _cb.ShowText("Nº G. Operadora");
            _cb.SetTextMatrix(155, _posYInicioAtual - 12);
            _cb.ShowText("Beneficiário");
            _cb.SetTextMatrix(390, _posYInicioAtual - 12);
            _cb.ShowText("Glosa");
            _cb.EndText();
        }

        private class GuiasVm
        {
            public string NumeroGuiaPrestador { get; set; }
            public string NumeroGuiaOperadora { get; set; }
            public string Beneficiario { get; set; }
            public string Glosa { get; set; }

            public GuiasVm(string numeroGuiaPrestador, string numeroGuiaOperadora, string numeroCartaoBeneficiario, string nomeBeneficiario, string glosa = null)
            {
                NumeroGuiaPrestador = numeroGuiaPrestador;
                NumeroGuiaOperadora = numeroGuiaOperadora;
                Glosa = glosa;

                SetBeneficiario(numeroCartaoBeneficiario, nomeBeneficiario);
            }

            /// <summary>
            /// Gives the card number alone, or the card number, " - " and the title-cased name when
            /// a name is present; an all-caps name is lowercased first so ToTitleCase can change
            /// it.
            /// </summary>
            private void SetBeneficiario(string numeroCartaoBeneficiario, string nomeBeneficiario)
            {
                Beneficiario = numeroCartaoBeneficiario;

                if(!string.IsNullOrEmpty(nomeBeneficiario))
                    Beneficiario += " - " + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(nomeBeneficiario.ToLower());
            }
        }
    }
}
