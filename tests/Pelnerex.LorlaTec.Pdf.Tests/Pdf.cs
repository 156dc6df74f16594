using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using iTextSharp.text.pdf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelnerex.LorlaTec.Pdf.Tests
{
    /// <summary>
    /// Reads what a generator wrote: the PDF must open, and a page's content stream (text written
    /// with the standard fonts stays plain in it) is searched for the sample's values.
    /// </summary>
    public static class Pdf
    {
        public static readonly byte[] Logo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAHgAAAAoCAIAAAC6iKlyAAAAXklEQVR42u3XQQ0AIAwEwSqpJiTitFjg0ZCSzOYUzO8iJElflGtb40CDBm2gQYMGDRq0gQYNGvRA6NJdoEGDBg0aNGjQoEGDfg9tLjhoAw0atIEGbaBBg7ZuaEnSqA5cQoARnwI46gAAAABJRU5ErkJggg==");
        public static readonly byte[] Assinatura = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAFoAAAAeCAIAAAAjA54vAAAAnUlEQVR42u2YMQ7AIAwD/f9PtytDlxLbkMiZEbocQuDgSS2FKIiO6IiO6IiOLjrwVe72fjLABmGWsscAP4fByDYDdBx7C84yQMFBXGlmgJ9DZ6TOgCMcCiMUBgJNpSuWERZDlabez1U7YNLZEhgm3XwCw6R3gZlZBvwayBGu+5+Sn2hbJw5JwO+bR4Xzjo7TikzDoiM6oiM6ouO2egE3jl8rYe6p1wAAAABJRU5ErkJggg==");

        public static string Pasta { get; private set; }

        /// <summary>
        /// Points the ApiMapPath parameter at an absolute folder holding small logos under every
        /// name the generators read (Image.GetInstance fails on a relative path under Mono).
        /// </summary>
        public static void PrepararParametros()
        {
            if (Pasta == null)
            {
                Pasta = Path.Combine(Path.GetTempPath(), "pelnerex-pdf-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(Pasta, "Boletos"));
                foreach (var nome in new[] { "daldarenTESTE.png", "ansTESTE.png", "daldarenTESTEDemonstrativoIr.png", "cabecalhoPelnerex.png", "rodapePelnerex.png", "Boletos/001.jpg" })
                {
                    File.WriteAllBytes(Path.Combine(Pasta, nome), Logo);
                }

                var anexo = new iTextSharp.text.Document();
                using (var arquivo = File.Create(Path.Combine(Pasta, "AnexoDadosCadastrais.pdf")))
                {
                    PdfWriter.GetInstance(anexo, arquivo);
                    anexo.Open();
                    anexo.Add(new iTextSharp.text.Paragraph("ANEXOTESTE"));
                    anexo.Close();
                }
            }

            var parametro = new Parametro();
            parametro.ChaveValores.Add(new ParametroChaveValor { Parametro = parametro, Chave = "ApiMapPath", Valor = Pasta });
            ServicoParametro.ParametrosAtuais = parametro;
        }

        public static string Conteudo(byte[] pdf, int pagina = 1)
        {
            var reader = new PdfReader(pdf);
            return Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(pagina));
        }

        public static int Paginas(byte[] pdf)
        {
            return new PdfReader(pdf).NumberOfPages;
        }

        /// <summary>
        /// The PDF opens and page 1 shows every value given.
        /// </summary>
        public static void Mostra(byte[] pdf, params string[] valores)
        {
            Assert.NotNull(pdf);
            Guardar(new System.Diagnostics.StackFrame(1).GetMethod().Name, pdf);
            var conteudo = Conteudo(pdf);
            foreach (var valor in valores)
            {
                Assert.Contains(valor, conteudo);
            }
        }

        /// <summary>
        /// When PELNEREX_PDF_OUT names a folder, keeps the PDF there to be looked at.
        /// </summary>
        public static void Guardar(string nome, byte[] pdf)
        {
            var pasta = Environment.GetEnvironmentVariable("PELNEREX_PDF_OUT");
            if (!string.IsNullOrEmpty(pasta))
            {
                Directory.CreateDirectory(pasta);
                File.WriteAllBytes(Path.Combine(pasta, nome + ".pdf"), pdf);
            }
        }
    }
}
