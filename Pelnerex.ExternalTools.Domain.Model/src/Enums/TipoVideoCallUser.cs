using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o tipo dos usuários na videochamada
    /// </summary>
    public enum TipoVideoCallUser
    {
        /// <summary>
        /// Atendente Principal
        /// </summary>
        [Description("entities.tipoVideoCallUser.atendentePrincipal")]
        AtendentePrincipal = 0,

        /// <summary>
        /// Requisitante
        /// </summary>
        [Description("entities.tipoVideoCallUser.requisitante")]
        Requisitante = 1,
        Paciente = Requisitante,

        /// <summary>
        /// Atendente
        /// </summary>
        [Description("entities.tipoVideoCallUser.atendente")]
        Atendente = 2,

        /// <summary>
        /// Convidado
        /// </summary>
        [Description("entities.tipoVideoCallUser.convidado")]
        Convidado = 3,
        Participante = Convidado,
    }
}
