using System;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;

namespace Pelnerex.Clinic.Pdf.Tests
{
    /// <summary>
    /// Opens a PDF with PdfPig and gives its page count, page sizes and text. With the setting
    /// PELNEREX_PDF_OUT (a folder) each PDF read is also written there, to be rendered and looked at.
    /// </summary>
    public class Pdf
    {
        public int Paginas;
        public string[] Textos;
        public double[][] Tamanhos;
        public string Titulo;

        public string Texto => string.Join("\n", Textos);

        public static Pdf Abre(byte[] bytes, string nome)
        {
            var pasta = Environment.GetEnvironmentVariable("PELNEREX_PDF_OUT");
            if (!string.IsNullOrEmpty(pasta))
            {
                Directory.CreateDirectory(pasta);
                File.WriteAllBytes(Path.Combine(pasta, nome + ".pdf"), bytes);
            }

            using (var documento = PdfDocument.Open(bytes))
            {
                var paginas = documento.GetPages().ToArray();
                return new Pdf
                {
                    Paginas = documento.NumberOfPages,
                    Textos = paginas.Select(p => p.Text).ToArray(),
                    Tamanhos = paginas.Select(p => new[] { p.Width, p.Height }).ToArray(),
                    Titulo = documento.Information.Title
                };
            }
        }
    }
}
