using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Tipos de versão da TISS.
    /// </summary>
    public enum VersaoTiss
    {
        /// <summary>
        /// Versão 3.02.00
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30200")]
        [Description("3.02.00")]    
        V30200 = 30200,

        /// <summary>
        /// Versão 3.02.01
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30201")]
        [Description("3.02.01")]
        V30201 = 30201,

        /// <summary>
        /// Versão 3.03.01
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30301")]
        [Description("3.03.01")]
        V30301 = 30301,

        /// <summary>
        /// Versão 3.03.02
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30302")]
        [Description("3.03.02")]
        V30302 = 30302,

        /// <summary>
        /// Versão 3.03.03
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30303")]
        [Description("3.03.03")]
        V30303 = 30303,

        /// <summary>
        /// Versão 3.04.01
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30401")]
        [Description("3.04.01")]
        V30401 = 30401,

        /// <summary>
        /// Versão 3.05.00
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v30500")]
        [Description("3.05.00")]
        V30500 = 30500,

        /// <summary>
        /// Versão 4.01.00
        /// </summary>
        [EnumMember(Value = "main.versaoTiss.v40100")]
        [Description("4.01.00")]
        V40100 = 40100
    }
}
