/*
 * Converts UTF-8 text to and from bytes, answering null whenever the conversion throws, and wraps
 * a byte array as the single entry of a zip archive built in memory.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Fenbetec.Dominio.Extensoes
{
    public static class ByteArrayTools
    {
        public static string ByteArrayToString(byte[] arquivo)
        {
            // A null array fails on arquivo.Length inside the try, so it also yields null instead
            // of an exception.
            try
            {
                return Encoding.UTF8.GetString(arquivo, 0, arquivo.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte[] StringToByteArray(this string conteudo)
        {
            try
            {
                return Encoding.UTF8.GetBytes(conteudo);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A zip archive holding one entry, named entryName, with the given content.
        /// </summary>
        public static byte[] CreateZip(this string entryName, byte[] conteudo)
        {
            using (var memoria = new MemoryStream())
            {
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create))
                using (var entrada = zip.CreateEntry(entryName).Open())
                {
                    entrada.Write(conteudo, 0, conteudo.Length);
                }
                // ToArray runs only after the inner using has disposed the archive, which is when
                // the zip's central directory gets written; MemoryStream.ToArray still works on
                // the stream that the archive closed.
                return memoria.ToArray();
            }
        }
    }
}
