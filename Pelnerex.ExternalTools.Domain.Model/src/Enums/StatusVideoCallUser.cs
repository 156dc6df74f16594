using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o status do usuário na vídeo chamada
    /// </summary>
    public enum StatusVideoCallUser
    {
        /// <summary>
        /// Desconectado
        /// </summary>
        [Description("entities.statusVideoCallUser.disconnected")]
        Disconnected = 0,

        /// <summary>
        /// Conectado
        /// </summary>
        [Description("entities.statusVideoCallUser.connected")]
        Connected = 10,

        /// <summary>
        /// Na videochamada
        /// </summary>
        [Description("entities.statusVideoCallUser.inCall")]
        InCall = 20,

        /// <summary>
        /// Em atraso
        /// </summary>
        [Description("entities.statusVideoCallUser.atraso")]
        Atraso = 30
    }
}
