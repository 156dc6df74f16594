namespace Fenbetec.Dominio.Extensoes
{
    public static class NumeroTools
    {
        public static bool IsImpar(this int source)
        {
            return source % 2 != 0;
        }

        /// <summary>
        /// source / divisor, or 0 when divisor is 0.
        /// </summary>
        public static decimal DivideDecimal(this decimal source, decimal divisor)
        {
            return divisor == 0 ? 0 : source / divisor;
        }

        /// <summary>
        /// A byte count as text in the largest unit it reaches: 1536 gives "1,5 KB" (current
        /// culture).
        /// </summary>
        public static string SizeFileFromBytes(this long bytes)
        {
            string[] unidades = { "B", "KB", "MB", "GB", "TB" };
            decimal tamanho = bytes;
            int unidade = 0;
            while (tamanho >= 1024 && unidade < unidades.Length - 1)
            {
                tamanho /= 1024;
                unidade++;
            }
            return string.Format("{0:0.##} {1}", tamanho, unidades[unidade]);
        }
    }
}
