/*
 * Checks that the GerarPdf extension turns an exception into a one-page, readable PDF that carries
 * the exception's message.
 */
using System;
using iTextSharp.text.pdf;
using System.Text;
using Xunit;

namespace Pelnerex.Pdf.Dominio.Tests
{
    public class PdfUtilTests
    {
        [Fact]
        public void GerarPdf_escreve_a_mensagem_da_excecao_num_pdf_legivel()
        {
            var pdf = new InvalidOperationException("Falha ao gerar a guia 123").GerarPdf();

            var reader = new PdfReader(pdf);
            Assert.Equal(1, reader.NumberOfPages);
            // A PDF content stream writes literal text in parentheses, so the message must appear
            // there as plain ASCII.
            Assert.Contains("(Falha ao gerar a guia 123)", Encoding.ASCII.GetString(reader.GetPageContent(1)));
        }
    }
}
