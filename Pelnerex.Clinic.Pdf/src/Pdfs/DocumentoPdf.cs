/*
 * Builds a PDF for a Documento in two passes. First it puts a patient header (visit date, name and
 * address) in front of the document's own HTML and parses the result with HtmlWorker onto A4 or A5
 * pages. Then it reads those bytes back through a PdfStamper and writes the executing contractor's
 * signature block over the last page. Any exception thrown along the way is turned into an error
 * PDF by the Exception extension instead of reaching the caller.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Pdf.Util;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using System;
using System.IO;
using System.Linq;

namespace Pelnerex.Clinic.Pdf.Pdfs
{
    public class DocumentoPdf
    {
        public static byte[] GerarPdf(Documento documento, string formatoFolhaImpressao)
        {
            try
            {
                var estiloInformacoesPaciente = "30px 10px 5px 10px";
                var estiloDocumento = "5px 10px 0px 10px";
                // documento.Html is inserted without change and parsed by HtmlWorker, which keeps
                // the text, paragraphs and bold labels but not float or the padding shorthand;
                // only the address is null-guarded, so a missing
                // Atendimento or Beneficiario throws and produces the error PDF.
                string htmlBody = $"<div style='padding: {estiloInformacoesPaciente}'><div style='float: right'><span><strong>Data: </strong>{documento.Atendimento.DataAtendimento.ToString("dd/MM/yyyy")}</span></div> <div><span><strong>Paciente: </strong>{documento.Atendimento.Beneficiario.Nome}</span><br /><span><strong>Endereço: </strong>{documento.Atendimento.Beneficiario.Endereco?.GetEnderecoExtenso()}</span></div></div>" +
                    $"<div style='text-align:justify;padding:  {estiloDocumento}'>{documento.Html}</div>";

                // Holds the first-pass PDF; its bytes are read back only after doc.Close, once the
                // writer has finished.
                var output = new MemoryStream();

                // Only the exact string "2" selects A5; any other value, null included, gives A4,
                // with 20 pt side margins and 80 pt top and bottom margins.
                var doc = new Document(formatoFolhaImpressao == "2" ? PageSize.A5 : PageSize.A4, 20, 20, 80, 80);
                doc.AddTitle("Documento");
                // The writer has to be bound to the document before Open, or nothing added later
                // reaches output.
                PdfWriter _writer = PdfWriter.GetInstance(doc, output);
                doc.Open();

                using (var srHtml = new StringReader(htmlBody))
                {
                    // An empty StyleSheet is passed, so only the inline styles in htmlBody reach
                    // the parser.
                    foreach (var elemento in HtmlWorker.ParseToList(srHtml, new StyleSheet()))
                    {
                        doc.Add(elemento);
                    }
                }

                // Close flushes the last page into output; calling output.ToArray before this
                // would give an incomplete PDF to the reader below.
                doc.Close();

                var reader = new PdfReader(new MemoryStream(output.ToArray()));
                var stampedOutput = new MemoryStream();

                using (var stamper = new PdfStamper(reader, stampedOutput))
                {
                    // The signature block goes only on the last page; other pages pass through the
                    // stamper unchanged in content.
                    for (var i = 1; i <= reader.NumberOfPages; i++)
                    {
                        var cb = stamper.GetOverContent(i);
                        cb.SetLineWidth(0.5f);

                        var ct = new ColumnText(cb);

                        if (i == reader.NumberOfPages)
                        {
                            GerarAssinaturas(documento, ct, formatoFolhaImpressao);
                        }
                    }
                }

                // The bytes are read after the using block so the stamper has been disposed and
                // has written the whole stamped file.
                return stampedOutput.ToArray();
            }
            catch (Exception e)
            {
                return e.GerarPdf();
            }
        }

        /// <summary>
        /// Writes up to three centered 8 pt Helvetica lines, each 10 pt lower than the one before:
        /// the contractor's name, then, for a Profissional only, council acronym and number, then
        /// the first CBO description. The columns span x 40 to 553 on A4 and x 5 to 400 when the
        /// format is "2" (A5).
        /// </summary>
        private static void GerarAssinaturas(Documento documento, ColumnText ct, string formatoFolhaImpressao)
        {
            var lineWith = 553;
            var left = 40;
            var top = 85;

            if (formatoFolhaImpressao == "2")
            {
                left = 5;
                lineWith = 400;
            }

            ct.SetSimpleColumn(new Phrase(new Chunk(documento.Atendimento.ContratadoExecutante.Nome, FontFactory.GetFont("Helvetica", 8, Font.NORMAL))), left, top, lineWith, 50f, 15F, Element.ALIGN_CENTER);
            ct.Go();

            // The cast below is reached only after IsProfissional has returned true for the same
            // object.
            if (documento.Atendimento.ContratadoExecutante.IsProfissional())
            {
                var profissional = (Profissional)documento.Atendimento.ContratadoExecutante;

                // A missing council prints only the number, preceded by a space.
                ct.SetSimpleColumn(new Phrase(new Chunk($"{profissional.ConselhoProfissional?.Sigla} {profissional.NumeroConselhoProfissional}", FontFactory.GetFont("Helvetica", 8, Font.NORMAL))), left, top - 10, lineWith, 50f, 15F, Element.ALIGN_CENTER);
                ct.Go();

                // Only the first CBO is used; an empty list prints an empty line.
                ct.SetSimpleColumn(new Phrase(new Chunk($"{profissional.Cbos.FirstOrDefault()?.Cbo.Descricao}", FontFactory.GetFont("Helvetica", 8, Font.NORMAL))), left, top - 20, lineWith, 50f, 15F, Element.ALIGN_CENTER);
                ct.Go();
            }
        }
    }
}
