/*
 * Draws a one-page A4 procedure request justification form with iTextSharp and returns it as a
 * byte array. GerarPdf builds the document, writer, direct content and one ColumnText, then calls
 * Cabecalho, Report, Conteudo and Rodape in that order. Each helper draws at fixed coordinates
 * through the shared thread-static fields. Report draws the labels and empty boxes, and Conteudo
 * writes the entity's values inside those same boxes, so the two depend on matching offsets from
 * posY.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Pdf.Dominio;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    internal class JustificativaProcedimentoPdf
    {
        /// <summary>
        /// Baseline for almost every y coordinate, measured upward from the bottom of the page. For
        /// example, the title at posY + 270 lands at y 800 on the 842-point-high A4 page, and the
        /// signature line at posY - 410 lands at y 120. It is never reassigned.
        /// </summary>
        private static int posY = 530;

        /// <summary>
        /// All drawing state is static per thread and reset on each call, so two documents generated
        /// at the same time on different threads keep separate state.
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
        /// Every field is reassigned at the start, so an earlier call on the same thread leaves
        /// nothing behind. The helpers must run between Open and Close, and ToArray comes after
        /// Close because the writer only completes the PDF bytes on Close.
        /// </summary>
        public static byte[] GerarPdf(JustificativaProcedimento justificativaprocedimento)
        {
            try
            {
                // Margins are left 30, right 30, top 50 and bottom 30. Every element below is
                // placed at explicit coordinates, so the margins do not move anything.
                _doc = new Document(PageSize.A4, 30, 30, 50, 30);

                _output = new MemoryStream();
                var pdfWriter = PdfWriter.GetInstance(_doc, _output);

                _doc.AddTitle("Justificativa de Requisição de Procedimento");
                _doc.AddAuthor("Pelnerex Tecnologia");
                _doc.Open();

                _cb = pdfWriter.DirectContent;
                _cb.SetLineWidth(0.5f);

                // One ColumnText serves all six multi-line fields in Conteudo.
                _ct = new ColumnText(_cb);

                Cabecalho(justificativaprocedimento);
                Report();
                Conteudo(justificativaprocedimento);
                Rodape();
                _doc.Close();
                return _output.ToArray();
            }
            catch (Exception e)
            {
                // For any failure, including a null link in the entity graph or an image that
                // cannot be loaded, the caller receives PdfUtil.GerarPdf's bytes for the exception
                // instead of the exception.
                return PdfUtil.GerarPdf(e);
            }
        }

        private static void Cabecalho(JustificativaProcedimento justificativaProcedimento)
        {
            // Goes through GuiaInternacao when ProcedimentoSolicitadoInternacao is set, otherwise
            // through GuiaSpSadt. If neither is set, the access throws and the catch in GerarPdf
            // takes over.
            var convenio = justificativaProcedimento.ProcedimentoSolicitadoInternacao != null ? justificativaProcedimento.ProcedimentoSolicitadoInternacao.GuiaInternacao.BeneficiarioConvenio.Convenio
                            : justificativaProcedimento.ProcedimentoSolicitado.GuiaSpSadt.BeneficiarioConvenio.Convenio;

            var apiMapPath = Fenbetec.Dominio.Servicos.ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPath");
            // A blank ApiMapPath skips both logos without error. Each file name joins the path, a
            // fixed prefix and the Convenio's NomeLogo, so each Convenio can have its own pair of
            // PNGs.
            if (!string.IsNullOrWhiteSpace(apiMapPath))
            {
                Image imgDaldaren = Image.GetInstance(apiMapPath + "/daldaren" + convenio.NomeLogo + ".png");
                imgDaldaren.ScalePercent(40f);
                // At 40 percent scale, this image sits at (15, 785), top left. The second image
                // sits at (493, 795), top right.
                imgDaldaren.SetAbsolutePosition(15, posY + 255);
                _doc.Add(imgDaldaren);

                Image imgAns = Image.GetInstance(apiMapPath + "/ans" + convenio.NomeLogo + ".png");
                imgAns.ScalePercent(50f);
                imgAns.SetAbsolutePosition(493, posY + 265);
                _doc.Add(imgAns);
            }



            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 12);
            _cb.SetTextMatrix(140, posY + 270);
            _cb.ShowText("JUSTIFICATIVA DE REQUISIÇÃO DE PROCEDIMENTO");
            _cb.EndText();
        }

        /// <summary>
        /// Draws the static part of the form: the 7-point bold labels, then their boxes. Rectangle
        /// takes the lower-left corner plus width and height, so 'Beneficiário' at y 757 sits just
        /// above its box spanning y 735 to 753. Conteudo writes values inside these boxes, so
        /// moving a box here means moving its value there too.
        /// </summary>
        private static void Report()
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 7);
            _cb.SetTextMatrix(10, posY + 227);
            _cb.ShowText("Beneficiário");

            _cb.SetTextMatrix(441, posY + 227);
            _cb.ShowText("Data");

            _cb.SetTextMatrix(10, posY + 196);
            _cb.ShowText("Convênio Beneficiário");

            _cb.SetTextMatrix(300, posY + 196);
            _cb.ShowText("Procedimento Solicitado");

            _cb.SetTextMatrix(10, posY + 164);
            _cb.ShowText("Exame Físico");

            _cb.SetTextMatrix(10, posY + 75);
            _cb.ShowText("Hipóteses Diagnosticadas");

            _cb.SetTextMatrix(10, posY - 16);
            _cb.ShowText("Anmnese e Duração dos Sintomas");

            _cb.SetTextMatrix(10, posY - 106);
            _cb.ShowText("Modificação na Conduta Terapêutica após Procedimento");

            _cb.SetTextMatrix(10, posY - 198);
            _cb.ShowText("Justificativa em Caso de Urgência");

            _cb.SetTextMatrix(10, posY - 287);
            _cb.ShowText("Parecer do Auditor");

            _cb.SetTextMatrix(250, posY - 420);
            _cb.ShowText("Assinatura do Médico");

            _cb.EndText();

            // The two top rows are 18 points high. Each splits the width from x 10 to 581 into two
            // boxes with a 6-point gap: 425 + 140 on the first row and 284 + 281 on the second.
            _cb.Rectangle(10, posY + 205, 425, 18); //linha 1 esquerda
            _cb.Stroke();
            _cb.Rectangle(441, posY + 205, 140, 18); //linha 1 direita
            _cb.Stroke();

            _cb.Rectangle(10, posY + 174, 284, 18); //linha 2 esquerda
            _cb.Stroke();
            _cb.Rectangle(300, posY + 174, 281, 18); //linha 2 direita
            _cb.Stroke();

            // Six 75-point boxes for the free-text fields, each about 90 points below the previous
            // one. The first spans y 615 to 690.
            _cb.Rectangle(10, posY + 85, 571, 75);
            _cb.Stroke();

            _cb.Rectangle(10, posY - 5, 571, 75);
            _cb.Stroke();

            _cb.Rectangle(10, posY - 96, 571, 75);
            _cb.Stroke();

            _cb.Rectangle(10, posY - 187, 571, 75);
            _cb.Stroke();

            _cb.Rectangle(10, posY - 277, 571, 75);
            _cb.Stroke();

            _cb.Rectangle(10, posY - 367, 571, 75);
            _cb.Stroke();

            _cb.MoveTo(150, (posY - 410));
            _cb.LineTo(420, posY - 410);
            _cb.ClosePathStroke();
            // Set after every stroke in this method, so it only affects later strokes such as
            // Rodape's rectangle.
            _cb.SetColorStroke(BaseColor.Black);
        }

        /// <summary>
        /// This method tests ProcedimentoSolicitado first, the reverse of Cabecalho: the GuiaSpSadt
        /// path is used whenever ProcedimentoSolicitado is set.
        /// </summary>
        private static void Conteudo(JustificativaProcedimento justificativaProcedimento)
        {
            var beneficiarioConvenio = justificativaProcedimento.ProcedimentoSolicitado != null ? justificativaProcedimento.ProcedimentoSolicitado.GuiaSpSadt.BeneficiarioConvenio
                                : justificativaProcedimento.ProcedimentoSolicitadoInternacao.GuiaInternacao.BeneficiarioConvenio;

            var procedimento = justificativaProcedimento.ProcedimentoSolicitado != null ? justificativaProcedimento.ProcedimentoSolicitado.Procedimento
                                : justificativaProcedimento.ProcedimentoSolicitadoInternacao.Procedimento;

            var dataSolicitacao = justificativaProcedimento.ProcedimentoSolicitado != null ? justificativaProcedimento.ProcedimentoSolicitado.GuiaSpSadt.DataSolicitacao
                                : justificativaProcedimento.ProcedimentoSolicitadoInternacao.GuiaInternacao.DataSolicitacao;

            var procedimentoDescricao = procedimento.Descricao;
            procedimentoDescricao = procedimentoDescricao.Truncate(68);

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            // Each value starts a few points inside its box's left edge and 7 points above its
            // bottom, e.g. (15, 742) inside the box starting at (10, 735).
            _cb.SetTextMatrix(15, posY + 212);
            _cb.ShowText(beneficiarioConvenio.NumeroCartao + " - " + beneficiarioConvenio.Beneficiario.Nome.Truncate(50));

            _cb.SetTextMatrix(445, posY + 212);
            _cb.ShowText(dataSolicitacao.ToString("dd/MM/yyyy"));

            _cb.SetTextMatrix(15, posY + 181);
            _cb.ShowText(beneficiarioConvenio.Convenio.CodigoDaOperadora + " - " + beneficiarioConvenio.Convenio.NomeCompleto.Truncate(20));

            _cb.SetTextMatrix(306, posY + 181);
            _cb.ShowText(procedimento.Codigo + " - " + procedimentoDescricao);
            _cb.EndText();

            // Each free-text field goes through RemoveQuebraDeLinhaOuEspaco(" ") and
            // Truncate(1008). It is then set justified in 7-point Helvetica with 10-point leading,
            // between x 15 and 578 and from the top y down toward y 10. The six blocks differ only
            // in the property and that top y, which matches the top edge of the box from Report
            // (691 against 690 here, then 600, 510, 418, 328, 238).
            _ct.SetSimpleColumn(
            new Phrase(new Chunk(justificativaProcedimento.ExameFisico.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1008), FontFactory.GetFont("Helvetica", 7, 0))),
                15, posY + 161, 578, 10, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            _ct.SetSimpleColumn(
            new Phrase(new Chunk(justificativaProcedimento.HipoteseDiagnosticada.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1008), FontFactory.GetFont("Helvetica", 7, 0))),
                15, posY + 70, 578, 10, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            _ct.SetSimpleColumn(
            new Phrase(new Chunk(justificativaProcedimento.Anamnese.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1008), FontFactory.GetFont("Helvetica", 7, 0))),
                15, posY - 20, 578, 10, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            _ct.SetSimpleColumn(
            new Phrase(new Chunk(justificativaProcedimento.ModificacaoConduta.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1008), FontFactory.GetFont("Helvetica", 7, 0))),
                15, posY - 112, 578, 10, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            _ct.SetSimpleColumn(
            new Phrase(new Chunk(justificativaProcedimento.JustificativaUrgencia.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1008), FontFactory.GetFont("Helvetica", 7, 0))),
                15, posY - 202, 578, 10, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();

            _ct.SetSimpleColumn(
            new Phrase(new Chunk(justificativaProcedimento.ParecerAuditor.RemoveQuebraDeLinhaOuEspaco(" ").Truncate(1008), FontFactory.GetFont("Helvetica", 7, 0))),
                15, posY - 292, 578, 10, 10, Element.ALIGN_JUSTIFIED);
            _ct.Go();
        }

        /// <summary>
        /// Writes the fixed note at the foot of the page. 'NOTA' sits at y 95, just above a box
        /// spanning y 20 to 90, and the other lines sit inside it at y 77, 65, 48 and 32. Bold and
        /// regular text go in separate text blocks, each with its own font.
        /// </summary>
        private static void Rodape()
        {
            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica-Bold").BaseFont, 8);
            _cb.SetTextMatrix(10, posY - 435);
            _cb.ShowText("NOTA");
            _cb.SetTextMatrix(200, posY - 482);
            _cb.ShowText("PREENCHER UMA FICHA PARA CADA EXAME");
            _cb.EndText();

            _cb.BeginText();
            _cb.SetFontAndSize(FontFactory.GetFont("Helvetica").BaseFont, 7);
            _cb.SetTextMatrix(25, posY - 453);
            _cb.ShowText("O prenchimento correto desta ficha é indispensável para autorização dos seguintes exames: Ecocardiograma, Sistema Holter, Teste Ergométrico, Exames de Medicina Nuclear,");
            _cb.SetTextMatrix(13, posY - 465);
            _cb.ShowText(" Eletromiografia, Tomografia Computadorizada, Ressonância Magnética, Eletroneuromiografia, Dosagens Hormonais, Mamografia, Densiometria Óssea e Litotripsia.");
            _cb.SetTextMatrix(170, posY - 498);
            _cb.ShowText("Dados incorretos ou incompreensíveis implicarão em não autorização do exame.");
            _cb.EndText();

            // Absolute coordinates, so this box does not follow posY.
            _cb.Rectangle(10, 20, 571, 70);
            _cb.Stroke();
        }
    }
}
