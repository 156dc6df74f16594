/*
 * Draws an occupational health certificate onto one A4 page and returns it as PDF bytes. GerarPdf
 * sets up the document, writer, direct content and column helper in the thread-static fields, then
 * calls Empresa, Beneficiario, Report and Rodape, which all draw through the same content byte.
 * Each section reads answers from secao.Perguntas by fixed index up to 12, so the list must hold
 * at least 13 questions. Positions are absolute, so call order moves nothing, but it does decide
 * colour: the gray stroke first set in Empresa stays in effect for every later outline.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Builds the occupational health certificate as a single A4 page drawn at absolute
    /// coordinates. All drawing state is held in thread-static fields, so two calls running at the
    /// same time on different threads each write into their own document.
    /// </summary>
    class AtestadoSaudeOcupacionalPdf
    {

        /// <summary>
        /// All four fields are reassigned on every call, so whatever an earlier call on the same
        /// thread left behind is simply replaced.
        /// </summary>
        [ThreadStatic]
        private static Document _doc;
        [ThreadStatic]
        private static MemoryStream _output;
        [ThreadStatic]
        private static PdfContentByte _cb;
        [ThreadStatic]
        private static ColumnText _ct;

        /// <summary>
        /// The margins given to Document do not affect placement, because every section draws at
        /// absolute coordinates on the direct content instead of adding flowing elements.
        /// </summary>
        public static byte[] GerarPdf(AtendimentoSecaoProntuario secao)
        {
            try
            {
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);
                _output = new MemoryStream();
                PdfWriter writer = PdfWriter.GetInstance(_doc, _output);
                _doc.AddTitle("Atestado de Saúde Ocupacional");
                _doc.AddAuthor("Dratarel Tecnologia");
                _doc.Open();
                _cb = writer.DirectContent;
                // This 0.5 point width applies to every rectangle, line and circle the sections
                // draw, since none of them changes it.
                _cb.SetLineWidth(0.5f);
                _ct = new ColumnText(_cb);


                //ASO - Empresa
                Empresa(secao);
                
                //ASO - Funcionario
                Beneficiario(secao);
                
                //ASO - Exame
                Report(secao);
               
                //ASO - Profissional
                Rodape(secao);

                // Close must come before ToArray, because it writes the page and the PDF trailer
                // into _output; reading the stream earlier would give an incomplete file.
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                // The exception is written to the console and rethrown with throw;, so the caller
                // gets the original exception and stack trace.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Draws the company heading and the name, CNPJ, address, city/UF and CEP from Perguntas 0
        /// to 4, in two rows at y 753 and 733.
        /// </summary>
        private static void Empresa(AtendimentoSecaoProntuario secao)
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(263, 770);
            _cb.ShowText("EMPRESA");
            _cb.EndText();

            // Null answers become a single space before ToUpper is called; this writes back into
            // the caller's secao, so after the call those questions hold " " instead of null.
            if (secao.Perguntas[0].Resposta == null)
            {
                secao.Perguntas[0].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(20, 753);
            _cb.ShowText("Razão Social:    " + secao.Perguntas[0].Resposta.ToUpper());
            _cb.EndText();

            if (secao.Perguntas[1].Resposta == null)
            {
                secao.Perguntas[1].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(485, 753);
            _cb.ShowText("CNPJ:   " + secao.Perguntas[1].Resposta);
            _cb.EndText();

            if (secao.Perguntas[2].Resposta == null)
            {
                secao.Perguntas[2].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(20, 733);
            // Truncate(20) limits the address, which has only the span up to the city label at x
            // 200; the city is limited by Truncate(25) before the CEP label at x 485.
            _cb.ShowText("Endereço:  " + secao.Perguntas[2].Resposta.ToUpper().Truncate(20));
            _cb.EndText();

            if (secao.Perguntas[3].Resposta == null)
            {
                secao.Perguntas[3].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(200, 733);
            _cb.ShowText("Cidade/UF:  " + secao.Perguntas[3].Resposta.ToUpper().Truncate(25));
            _cb.EndText();

            if (secao.Perguntas[4].Resposta == null)
            {
                secao.Perguntas[4].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(485,733 );
            _cb.ShowText("CEP:   " + secao.Perguntas[4].Resposta);
            _cb.EndText();

            // Gray is set here and never reset in this class, so every later outline in all
            // sections is gray, while filled circles keep the default fill colour.
            _cb.SetColorStroke(BaseColor.Gray);
            _cb.MoveTo(12, 720);
            _cb.LineTo(582, 720);
            _cb.ClosePathStroke();

            // This frame spans y 655 to 785 and encloses both the company block and the employee
            // block drawn by Beneficiario; the line at y 720 divides the two.
            _cb.Rectangle(12, 655, 570, 130);
            _cb.Stroke();
        }

        /// <summary>
        /// Fills the lower half of the Empresa frame with the employee's name, birth date, age, RG,
        /// sector and role, drawing no frame of its own.
        /// </summary>
        private static void Beneficiario(AtendimentoSecaoProntuario secao) 
        {
            DateTime dtNascimento = secao.AtendimentoClinica.Beneficiario.DataNascimento;
            DateTime hoje = DateTime.Now;

            // Age is the year difference minus one if this year's birthday has not come yet: born
            // on day 20 of month 6 and checked on day 10 of month 6 thirty years later gives 30,
            // then 29.
            int idade = hoje.Year - dtNascimento.Year;

            if (hoje.Month < dtNascimento.Month || (hoje.Month == dtNascimento.Month && hoje.Day < dtNascimento.Day))
            {
                idade--;
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(255, 705);
            _cb.ShowText("FUNCIONÁRIO");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(17, 686);
            _cb.ShowText("Nome Completo:   " + secao.AtendimentoClinica.Beneficiario.Nome);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(370, 686);
            _cb.ShowText("Data de Nascimento:   " + secao.AtendimentoClinica.Beneficiario.DataNascimento.ToString("dd/MM/yyyy") + " - IDADE: " + idade);
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(17, 664);
            _cb.ShowText("RG:   " + secao.AtendimentoClinica.Beneficiario.Rg);
            _cb.EndText();

            // Sector comes from Perguntas[6] and role from Perguntas[5], so the order on the page
            // (sector at x 200, role at x 370) is the reverse of the index order.
            if (secao.Perguntas[6].Resposta == null)
            {
                secao.Perguntas[6].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(200, 664);
            _cb.ShowText("Setor:   " + secao.Perguntas[6].Resposta.ToUpper());
            _cb.EndText();

            if (secao.Perguntas[5].Resposta == null)
            {
                secao.Perguntas[5].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 9);
            _cb.SetTextMatrix(370, 664);
            _cb.ShowText("Função:   " + secao.Perguntas[5].Resposta.ToUpper());
            _cb.EndText();
        }

        /// <summary>
        /// Draws the page title and four framed sections: exam type, occupational risks, exams
        /// performed and conclusion. Each choice section shows one circle per option and fills the
        /// one whose index string equals the stored answer.
        /// </summary>
        private static void Report(AtendimentoSecaoProntuario secao)
        {
            
            // The title sits at y 800, above the Empresa frame whose top is at y 785, even though
            // it is drawn third.
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(175, 800);
            _cb.ShowText("ATESTADO DE SAÚDE OCUPACIONAL" );
            _cb.EndText();

            _cb.Rectangle(12, 580, 570, 65);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(260, 630);
            _cb.ShowText("TIPO EXAME");
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Gray);
            _cb.MoveTo(12, 620);
            _cb.LineTo(582, 620);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(48, 598);
            _cb.ShowText("ADMISSIONAL");
            _cb.SetTextMatrix(148, 598);
            _cb.ShowText("PERIÓDICO");
            _cb.SetTextMatrix(235, 598);
            _cb.ShowText("MUDANÇA DE FUNÇÃO");
            _cb.SetTextMatrix(375, 598);
            _cb.ShowText("DEMISSIONAL");
            _cb.SetTextMatrix(470, 598);
            _cb.ShowText("RETORNO AO TRABALHO");
            _cb.EndText();

            // Perguntas[7] holds the exam type as "0" to "4", matching the labels left to right;
            // string == compares values, so null or any other answer leaves all five circles
            // empty.
            _cb.Circle(35, 600, 8);
            if(secao.Perguntas[7].Resposta == "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Circle(135, 600, 8);
            if (secao.Perguntas[7].Resposta == "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Circle(222, 600, 8);
            if (secao.Perguntas[7].Resposta == "2")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Circle(360, 600, 8);
            if (secao.Perguntas[7].Resposta == "3")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Circle(457, 600, 8);
            if (secao.Perguntas[7].Resposta == "4")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Rectangle(12, 505, 570, 65);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(230, 555);
            _cb.ShowText("RISCOS OCUPACIONAIS");
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Gray);
            _cb.MoveTo(12, 545);
            _cb.LineTo(582, 545);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont,  8);
            _cb.SetTextMatrix(91, 523);
            _cb.ShowText("ERGONÔMICO: POSTURA INADEQUADA");
            _cb.SetTextMatrix(323, 523);
            _cb.ShowText("SEM RISCOS OCUAPACIONAIS ESPECÍFICOS");
            _cb.EndText();

            // Perguntas[8] uses "0" for the ergonomic risk and "1" for no specific risk.
            _cb.Circle(78, 525, 8);
            if (secao.Perguntas[8].Resposta == "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Circle(310, 525, 8);
            if (secao.Perguntas[8].Resposta == "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Rectangle(12, 365, 570, 130);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(235, 480);
            _cb.ShowText("EXAMES REALIZADOS");
            _cb.EndText();
            
            _cb.SetColorStroke(BaseColor.Gray);
            _cb.MoveTo(12, 468);
            _cb.LineTo(582, 468);
            _cb.ClosePathStroke();
            
            // The free text of Perguntas[9] goes through RemoveQuebraDeLinhaOuEspaco with a single
            // space and then Truncate(1289) before layout.
            Phrase phraseRelatorio = new Phrase(new Chunk(secao.Perguntas[9].Resposta.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1289), FontFactory.GetFont("Helvetica", 7, Font.NORMAL)));
            // SetSimpleColumn accepts the corners in either order, so the column covers x 20 to
            // 578 and y 20 to 465, just under the divider at y 468, with 10-point leading for
            // 7-point text; Go lays out as much of the phrase as fits.
            _ct.SetSimpleColumn(phraseRelatorio, 20, 465, 578, 20, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            _cb.Rectangle(12, 290, 570, 65);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 10);
            _cb.SetTextMatrix(250, 340);
            _cb.ShowText("CONCLUSÃO");
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Gray);
            _cb.MoveTo(12, 330);
            _cb.LineTo(582, 330);
            _cb.ClosePathStroke();
        
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(241, 308);
            _cb.ShowText("APTO");
            _cb.SetTextMatrix(323, 308);
            _cb.ShowText("INAPTO");
            _cb.EndText();

            _cb.Circle(228, 310, 8);
            // Perguntas[10] is "0" for APTO and "1" for INAPTO.
            if(secao.Perguntas[10].Resposta == "0")
            {
                _cb.Fill();
            }
            _cb.Stroke();

            _cb.Circle(310, 310, 8);
            
            if (secao.Perguntas[10].Resposta == "1")
            {
                _cb.Fill();
            }
            _cb.Stroke();
        }

        /// <summary>
        /// Draws the coordinating doctor's box on the left, the examiner signature box on the
        /// right, and below them the employee acknowledgement with its signature line and date.
        /// </summary>
        private static void Rodape(AtendimentoSecaoProntuario secao)
        {
            _cb.Rectangle(12, 150, 280, 130);
            _cb.Stroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(50, 230);
            _cb.ShowText("MÉDICO COORDENADOR RESPONSÁVEL");
            _cb.EndText();

            // Perguntas[11] holds the doctor's name, printed after "Dr. ", and Perguntas[12] holds
            // the CRM.
            if (secao.Perguntas[11].Resposta == null)
            {
                secao.Perguntas[11].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(65, 215);
            _cb.ShowText("Dr. " + secao.Perguntas[11].Resposta);
            _cb.EndText();

            if (secao.Perguntas[12].Resposta == null)
            {
                secao.Perguntas[12].Resposta = " ";
            }

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(70, 200);
            _cb.ShowText("CRM: " + secao.Perguntas[12].Resposta);
            _cb.EndText();

            _cb.Rectangle(302, 150, 280, 130);
            _cb.Stroke();

            _cb.SetColorStroke(BaseColor.Gray);
            // Signature line for the examining doctor, drawn from x 560 back to 320 inside the
            // right-hand box.
            _cb.MoveTo(560, 200);
            _cb.LineTo(320, 200);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(350, 190);
            _cb.ShowText("ASSINATURA E CARIMBO DO MÉDICO(A) EXAMINADOR(A).");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(45, 125);
            // The acknowledgement is split by hand over two ShowText calls at y 125 and 110,
            // because ShowText draws one line with no wrapping.
            _cb.ShowText("ESTOU CIENTE DO RESULTADO DO PRESENTE EXAME MÉDICO, FUI ORIENTADO PELO MÉDICO(A) EXAMINADOR(A) SOBRE AS FORMAS ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 8);
            _cb.SetTextMatrix(20, 110);
            _cb.ShowText(" DE ME PROTEGER DOS RISCOS PRESENTES E RECEBI A SEGUNDA VIA DO ATESTADO DE SAÚDE OCUPACIONAL: ");
            _cb.EndText();

            _cb.SetColorStroke(BaseColor.Gray);
            _cb.MoveTo(60, 50);
            _cb.LineTo(300, 50);
            _cb.ClosePathStroke();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(120, 40);
            _cb.ShowText("ASSINATURA DO EMPREGADO(A). ");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 10);
            _cb.SetTextMatrix(370, 50);
            // The printed date is the local date at generation time, not one taken from secao.
            _cb.ShowText("DATA: " + DateTime.Now.ToString("dd/MM/yyyy"));
            _cb.EndText();

            _cb.Rectangle(12, 10, 570, 130);
            _cb.Stroke();

        }

    }
}
