using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de usuário permitidos no sistema de gestão
    /// </summary>
    public enum TipoUsuario
    {
        /// <summary>
        /// Administrador
        /// </summary>
        [EnumMember(Value = "main.tipoUsuario.administrador")]
        [Description("Administrador")]
        Administrador = 1,

        /// <summary>
        /// Usuário da operadora
        /// </summary>
        [EnumMember(Value = "main.tipoUsuario.usuarioOperadora")]
        [Description("Usuário da Operadora")]
        UsuarioOperadora = 2,

        /// <summary>
        /// Prestador de saúde
        /// </summary>
        [EnumMember(Value = "main.tipoUsuario.prestadorSaude")]
        [Description("Prestador de Saúde")]
        PrestadorSaude = 3,

        /// <summary>
        /// Profissional de saúde
        /// </summary>
        [EnumMember(Value = "main.tipoUsuario.profissionalSaude")]
        [Description("Profissional de Saúde")]
        ProfissionalSaude = 4,

        /// <summary>
        /// Secretária
        /// </summary>
        [EnumMember(Value = "main.tipoUsuario.secretaria")]
        [Description("Secretária")]
        Secretaria = 5,

        /// <summary>
        /// Beneficiário
        /// </summary>
        [EnumMember(Value = "main.tipoUsuario.beneficiario")]
        [Description("Beneficiário")]
        Beneficiario = 6
    }
}
