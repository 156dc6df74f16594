/*
 * Builds a one-page portrait A4 PDF in memory stating that a beneficiary's debts for a given year
 * were discharged. GerarPdf creates a fresh document, writer, content layer and column on each
 * call. It then draws in a fixed order: header with logos and title, beneficiary data block with
 * frames, the discharge term, and a dated footer. Only after that does it close the document and
 * copy the stream. Every element is placed at absolute coordinates, and failures are recorded in
 * the message list and reported through the return value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Servicos;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// The document and content byte fields belong to each instance, so separate instances can
    /// generate at the same time without drawing into each other's document.
    /// </summary>
    internal class QuitacaoPdf
    {
        private Document _doc;
        private MemoryStream _output;
        private PdfContentByte _cb;
        private ColumnText _ct;
        private readonly IList<string> _mensagens;
        private readonly IServicoPdf _servicoPdf;
        
        private static ServicoBeneficiarioConvenio _servicoBeneficiarioConvenio;

        public bool GerarPdf(
            Convenio convenio
            , BeneficiarioConvenio beneficiarioConvenio
            , int ano
            , RespostaQuitacaoDebito quitacao
            , out byte[] pdfByteArray)
        {
            try
            {
                // Every call rebuilds these fields, so the drawing helpers must run only after
                // this setup and all share the current call's state.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                var writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("DEMONSTRATIVO DE QUITAÇÃO DE DÉBITO ANO BASE" + ano);
                _doc.AddAuthor("Pelnerex Tecnologia");
                _doc.Open();
                _cb = writer.DirectContent;
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);
                Cabecalho(convenio, ano);
                Beneficiario(beneficiarioConvenio);
                Quitacao(quitacao, beneficiarioConvenio, convenio, ano);
                Rodape(convenio);
                // Close must come before ToArray so the stream contains the finished PDF.
                _doc.Close();

                pdfByteArray = _output.ToArray();
            }
            catch (Exception ex)
            {
                // On failure Close is not reached, so the returned bytes are only what the writer
                // had emitted so far. The message and inner exception are stored and false is
                // returned.
                pdfByteArray = _output.ToArray();
                _mensagens.Add(ex.Message + " - " + ex.InnerException);
                return false;
            }
            return true;
        }

        public QuitacaoPdf()
        {
            // Only the message list is set here; all document state is created in GerarPdf.
            _mensagens = new List<string>();
        }

        private static int PosYAtual = 500;
        private static int posY = 530;

        private void Cabecalho(Convenio convenio, int ano)
        {
            // Both logos depend on the ApiMapPath parameter; when it is blank, neither image is
            // loaded.
            var pathImg = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            if (!String.IsNullOrWhiteSpace(pathImg))
            {
                var imgFileName = pathImg + $"/daldaren{convenio.NomeLogo}.png";
                var imagem = Image.GetInstance(imgFileName);
                imagem.ScalePercent(40f);
                // Portrait A4 is about 595 points wide by 842 high, so these y values sit near the
                // top edge.
                imagem.SetAbsolutePosition(15, 785);
                _doc.Add(imagem);

                var imgFileName2 = pathImg + $"/ans{convenio.NomeLogo}.png";
                var imagem2 = Image.GetInstance(imgFileName2);
                imagem2.ScalePercent(50f);
                imagem2.SetAbsolutePosition(493, 795);
                _doc.Add(imagem2);
            }
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(140, 800);
            _cb.ShowText("DEMONSTRATIVO DE QUITAÇÃO DE DÉBITO " + ano);
            _cb.EndText();      
        }

        private void Beneficiario(BeneficiarioConvenio beneficiarioConvenio)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 10);
            _cb.SetTextMatrix(85, 740);
            _cb.ShowText("Beneficiário: ");
            _cb.SetTextMatrix(405, 740);
            _cb.ShowText("Cidade: ");
            _cb.SetTextMatrix(285, 740);
            _cb.ShowText("Cartão: ");
            _cb.SetTextMatrix(85, 715);
            _cb.ShowText("Endereço: ");
            _cb.SetTextMatrix(285, 715);
            _cb.ShowText("Bairro: ");
            _cb.SetTextMatrix(405, 715);
            _cb.ShowText("Cep: ");
            _cb.EndText();
            // The first frame encloses y 780 to 830 around the title baseline at 800. The second
            // outlines the body from y 20 up to 690.
            _cb.Rectangle(120, 780, 355, 50);
            _cb.Stroke();
            _cb.Rectangle(10, 20, 575, 670);
            _cb.Stroke();
            _cb.SetColorStroke(BaseColor.Black);
            _cb.BeginText();
            // Values are drawn in 8-point bold beside the 10-point labels, on the same two
            // baselines, 740 and 715.
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(145, 740);
            _cb.ShowText(beneficiarioConvenio.Beneficiario.Nome.Truncate(26));
            _cb.SetTextMatrix(320, 740);
            _cb.ShowText(beneficiarioConvenio.NumeroCartao);
            _cb.SetTextMatrix(445, 740);
            _cb.ShowText(beneficiarioConvenio.Beneficiario.Municipio.Truncate(20) + "/" + beneficiarioConvenio.Beneficiario.UfMunicipio);
            _cb.SetTextMatrix(135, 715);
            _cb.ShowText(beneficiarioConvenio.Beneficiario.Logradouro.Truncate(30));
            _cb.SetTextMatrix(320, 715);
            _cb.ShowText(beneficiarioConvenio.Beneficiario.Bairro.Truncate(17));
            _cb.SetTextMatrix(430, 715);
            _cb.ShowText(beneficiarioConvenio.Beneficiario.Cep.Truncate(20));
            _cb.EndText();      
        }
        
        private void Quitacao(RespostaQuitacaoDebito quitacao, BeneficiarioConvenio beneficiarioConvenio, Convenio convenio, int ano)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 11);
            _cb.SetTextMatrix(223, 650);
            _cb.ShowText("TERMO DE QUITAÇÃO");
            _cb.EndText();      
            // When the response carries no discharge, a notice replaces the term and the method
            // returns before any CNPJ or CPF is parsed.
            if (quitacao.Quitacao == null)
            {
                _cb.BeginText();
                _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Oblique").BaseFont, 11);
                _cb.SetTextMatrix(75, 515);
                _cb.ShowText("QUITAÇÃO NÃO DISPONÍVEL, FAVOR ENTRAR EM CONTATO COM A OPERADORA.");
                _cb.EndText();  
                return;
            }

            // Parsing as an unsigned integer and formatting with zero placeholders restores
            // leading zeros. CNPJ 01234567000189 becomes 01.234.567/0001-89, and CPF 01234567890
            // becomes 012.345.678-90. A value with punctuation or letters makes Convert.ToUInt64
            // throw, which GerarPdf catches.
            var cnpjOperadora = Convert.ToUInt64(convenio.Cnpj).ToString(@"00\.000\.000\/0000\-00");
            var cpfBeneficiario = Convert.ToUInt64(beneficiarioConvenio.Beneficiario.Cpf).ToString(@"000\.000\.000\-00");
            // Falls back to the agreement's name when no corporate name is set.
            var razaoSocial = convenio.RazaoSocial ?? convenio.Nome;
            // The column spans x 15 to 578 from y 465 downward, with 25-point leading and
            // justified text; the leading spaces in the text act as a first-line indent.
            _ct.SetSimpleColumn(new Phrase(new Chunk($@"                      A {razaoSocial} , CNPJ {cnpjOperadora}, em cumprimento a Lei Federal nº 12.007/2009, declara que as faturas vinculadas a(ao) {beneficiarioConvenio.Beneficiario.Nome} , CPF {cpfBeneficiario}, vencidas no ano de {ano}, foram quitadas. Ressaltamos que este documento não quita débitos de procedimentos e ou co-participação realizados no ano de {ano} que não foram faturados até o momento.", FontFactory.GetFont("Helvetica", 11, 0))), 15, 465, 578, 10, 25, Element.ALIGN_JUSTIFIED);
            _ct.Go();
        }

        private void Rodape(Convenio convenio)
        {
            CultureInfo _culture = new CultureInfo("pt-BR");
            DateTimeFormatInfo _formatacao = _culture.DateTimeFormat;
            // The footer date comes from the clock at generation time, written as the day, the
            // pt-BR month name in title case and the year, joined with "de".
            int dia = DateTime.Now.Day;
            int ano = DateTime.Now.Year;
            var mes = _culture.TextInfo.ToTitleCase(_formatacao.GetMonthName(DateTime.Now.Month));
            string data = dia.ToString() + " de " + mes + " de " + ano.ToString();
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Oblique").BaseFont, 11);
            _cb.SetTextMatrix(350, 50);
            // The footer reads city/UF followed by the date, starting at x 350 just above the body
            // frame's lower edge.
            _cb.ShowText(convenio.Municipio + "/" + convenio.Uf + ", " + data);
            _cb.EndText();         
        }
    }
}
