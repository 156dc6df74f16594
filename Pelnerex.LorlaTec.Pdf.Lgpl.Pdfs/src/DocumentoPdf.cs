using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.Pdf.Dominio;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelnerex.LorlaTec.Pdf.Lgpl.Pdfs
{
    /// <summary>
    /// Builds the clinical documents written in HTML (prescrição, atestado, laudo): a header with
    /// the attendance date and the patient's name and address, then the document's HTML. The
    /// prescrição and the atestado carry the signature block of the executing provider on the last
    /// page only; each laudo is signed by its own responsáveis right after its text.
    /// The HTML is parsed by HtmlWorker, so it must be well-formed: a malformed body gives the
    /// error PDF.
    /// </summary>
    public class DocumentoPdf
    {
        public static byte[] GerarPdf(AtendimentoClinica atendimento, string html, string formatoFolhaImpressao)
        {
            return GerarPdf(atendimento, formatoFolhaImpressao, true, doc => AdicionarHtml(doc, html));
        }

        public static byte[] GerarLaudoPdf(AtendimentoClinica atendimento, List<Laudo> laudos)
        {
            // Laudos are always printed on A4 and signed by their responsáveis, not by the
            // executing provider.
            return GerarPdf(atendimento, null, false, doc =>
            {
                foreach (var laudo in laudos)
                {
                    var titulo = new Paragraph(laudo.GetTitulo(), FontFactory.GetFont("Helvetica-Bold", 12, Font.NORMAL));
                    titulo.Alignment = Element.ALIGN_CENTER;
                    titulo.SpacingBefore = 15;
                    titulo.SpacingAfter = 10;
                    doc.Add(titulo);

                    AdicionarHtml(doc, laudo.Html);

                    foreach (var responsavel in laudo.Responsaveis)
                    {
                        AdicionarAssinaturaResponsavel(doc, responsavel);
                    }
                }
            });
        }

        /// <summary>
        /// "2" selects A5; any other value, null included, gives A4. The 80 pt top and bottom
        /// margins leave room for the signature block. Any failure returns the error PDF.
        /// </summary>
        private static byte[] GerarPdf(AtendimentoClinica atendimento, string formatoFolhaImpressao, bool assinarUltimaPagina, Action<Document> conteudo)
        {
            try
            {
                var output = new MemoryStream();
                var doc = new Document(formatoFolhaImpressao == "2" ? PageSize.A5 : PageSize.A4, 20, 20, 80, 80);
                doc.AddTitle("Documento");
                PdfWriter.GetInstance(doc, output);
                doc.Open();

                Cabecalho(doc, atendimento);
                conteudo(doc);

                doc.Close();

                if (!assinarUltimaPagina)
                {
                    return output.ToArray();
                }

                // The rendered document is read back in a second pass, because the page total is
                // only known once the document is closed.
                var reader = new PdfReader(new MemoryStream(output.ToArray()));
                var saida = new MemoryStream();

                using (var stamper = new PdfStamper(reader, saida))
                {
                    var ct = new ColumnText(stamper.GetOverContent(reader.NumberOfPages));
                    GerarAssinaturas(atendimento.ContratadoExecutante, ct, formatoFolhaImpressao);
                }

                return saida.ToArray();
            }
            catch (Exception e)
            {
                return e.GerarPdf();
            }
        }

        private static void Cabecalho(Document doc, AtendimentoClinica atendimento)
        {
            var fonte = FontFactory.GetFont("Helvetica", 10, Font.NORMAL);
            var negrito = FontFactory.GetFont("Helvetica-Bold", 10, Font.NORMAL);

            var data = new Paragraph();
            data.Alignment = Element.ALIGN_RIGHT;
            data.Add(new Chunk("Data: ", negrito));
            data.Add(new Chunk(atendimento.DataAtendimento.ToString("dd/MM/yyyy"), fonte));
            doc.Add(data);

            var paciente = new Paragraph();
            paciente.Add(new Chunk("Paciente: ", negrito));
            paciente.Add(new Chunk(atendimento.Beneficiario.Nome, fonte));
            doc.Add(paciente);

            var endereco = new Paragraph();
            endereco.Add(new Chunk("Endereço: ", negrito));
            endereco.Add(new Chunk(atendimento.Beneficiario.EnderecoCompleto ?? string.Empty, fonte));
            endereco.SpacingAfter = 10;
            doc.Add(endereco);
        }

        private static void AdicionarHtml(Document doc, string html)
        {
            using (var srHtml = new StringReader(html ?? string.Empty))
            {
                foreach (var elemento in HtmlWorker.ParseToList(srHtml, new StyleSheet()))
                {
                    var paragrafo = elemento as Paragraph;
                    if (paragrafo != null && paragrafo.Alignment == Element.ALIGN_UNDEFINED)
                    {
                        paragrafo.Alignment = Element.ALIGN_JUSTIFIED;
                    }
                    doc.Add(elemento);
                }
            }
        }

        /// <summary>
        /// The name and, for professionals, the council code with number and the first CBO
        /// description.
        /// </summary>
        private static List<string> LinhasAssinatura(UsuarioMed usuario)
        {
            var linhas = new List<string> { usuario.Nome };

            if (usuario.IsProfissional())
            {
                var profissional = (Profissional)usuario;
                linhas.Add($"{profissional.ConselhoProfissional?.Sigla} {profissional.NumeroConselhoProfissional}");
                linhas.Add($"{profissional.Cbos?.FirstOrDefault()?.Cbo?.Descricao}");
            }

            return linhas;
        }

        /// <summary>
        /// Writes the signature lines in the bottom margin, each 10 pt lower than the line above,
        /// starting from y 85.
        /// </summary>
        private static void GerarAssinaturas(UsuarioMed contratadoExecutante, ColumnText ct, string formatoFolhaImpressao)
        {
            var lineWith = 553;
            var left = 40;
            var top = 85;

            // On A5 the block spans x 5 to 400 instead of 40 to 553, to fit the narrower page.
            if (formatoFolhaImpressao == "2")
            {
                left = 5;
                lineWith = 400;
            }

            foreach (var linha in LinhasAssinatura(contratadoExecutante))
            {
                ct.SetSimpleColumn(new Phrase(new Chunk(linha, FontFactory.GetFont("Helvetica", 8, Font.NORMAL))), left, top, lineWith, 50f, 15F, Element.ALIGN_CENTER);
                ct.Go();
                top -= 10;
            }
        }

        /// <summary>
        /// The signature image, when the responsável allows it to be printed, above the
        /// responsável's signature lines.
        /// </summary>
        private static void AdicionarAssinaturaResponsavel(Document doc, LaudoResponsavel responsavel)
        {
            var assinatura = responsavel.AssinaturaUsuarioMed;

            if (responsavel.PodeImprimirAssinatura && assinatura.Imagem != null)
            {
                var imagem = Image.GetInstance(assinatura.Imagem);
                imagem.ScaleToFit(150, 50);
                imagem.Alignment = Element.ALIGN_CENTER;
                doc.Add(imagem);
            }

            var bloco = new Paragraph();
            bloco.Alignment = Element.ALIGN_CENTER;
            bloco.SpacingBefore = 5;
            bloco.SpacingAfter = 10;
            bloco.Leading = 10;
            var fonte = FontFactory.GetFont("Helvetica", 8, Font.NORMAL);
            foreach (var linha in LinhasAssinatura(assinatura.UsuarioMed))
            {
                bloco.Add(new Chunk(linha + "\n", fonte));
            }
            doc.Add(bloco);
        }
    }
}
