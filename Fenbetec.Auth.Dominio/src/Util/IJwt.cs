namespace Fenbetec.Auth.Dominio.Util
{
    /// <summary>Interface IJwt</summary>
    public interface IJwt
    {
        /// <summary>Encodes the origem as string.</summary>
        /// <param name="origem">The origem.</param>
        /// <param name="chave">The chave.</param>
        /// <returns>A string.</returns>
        string Encode(object origem, string chave);
		/// <summary>Descodifica a origem.</summary>
		/// <typeparam name="T"> The T. </typeparam>
		/// <param name="origem">The origem.</param>
		/// <param name="chave">The chave.</param>
		/// <returns>A T.</returns>
		T Decode<T>(string origem, string chave);
    }
}
