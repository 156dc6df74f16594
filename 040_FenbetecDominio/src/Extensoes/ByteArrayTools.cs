using System;
using System.Text;

namespace Fenbetec.Dominio.Extensoes
{
    public static class ByteArrayTools
    {
        /// <summary>
        /// Returns null instead of throwing, so a null array gives null.
        /// </summary>
        public static string ByteArrayToString(byte[] arquivo)
        {
            try
            {
                return Encoding.UTF8.GetString(arquivo, 0, arquivo.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A null string returns null, because the exception is caught.
        /// </summary>
        public static byte[] StringToByteArray(string conteudo)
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
    }
}
