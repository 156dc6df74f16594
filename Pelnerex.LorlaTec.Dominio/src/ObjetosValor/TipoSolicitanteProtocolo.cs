using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de solicitante do protocolo
    /// </summary>
    public enum TipoSolicitanteProtocolo
    {
        /// <summary>
        /// Beneficiario
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.beneficiario")]
        [Description("Beneficiário")]
        Beneficiario = 1,

        /// <summary>
        /// Quero ser cliente
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.queroSerCliente")]
        [Description("Quero Ser Cliente")]
        QueroSerCliente = 2,

        /// <summary>
        /// Profissional de saúde
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.profissionalSaude")]
        [Description("Profissional de Saúde")]
        ProfissionalSaude = 3,

        /// <summary>
        /// Prestador de saúde
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.prestadorSaude")]
        [Description("Prestador de Saúde")]
        PrestadorSaude = 4,

        /// <summary>
        /// Empresa contratante
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.empresaContratante")]
        [Description("Empresa Contratante")]
        EmpresaContratante = 5,

        /// <summary>
        /// Colaborador
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.colaborador")]
        [Description("Colaborador")]
        Colaborador = 6,

        /// <summary>
        /// Outro
        /// </summary>
        [EnumMember(Value = "main.tipoSolicitanteProtocolo.outro")]
        [Description("Outro")]
        Outro = 9
    }
}
