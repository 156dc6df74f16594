using System.ComponentModel;

namespace Pelnerex.NFSe.Dominio.ObjetosValor
{
    /// <summary>
    /// Versões do padrão XML Ginfes 
    /// </summary>
    public enum VersaoGinfes
    {
        /// <summary>
        /// The readable version string is "3.01"; changing it changes what callers show or send.
        /// </summary>
        [Description("3.01")]
        V301 = 301
    }
}
