using Pelnerex.ExternalTools.Domain.Model.Enums;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.VideoCall
{
    /// <summary>
    /// Classe de usuário no HubRoomDto
    /// </summary>
    public class UserRoomDto
    {
        #region Construtores

        /// <summary>
        /// Contrutor da classe
        /// </summary>
        public UserRoomDto()
        {
        }

        /// <summary>
        /// Contrutor da classe
        /// </summary>
        /// <param name="oldUser">Classe com o usuário antigo</param>
        public UserRoomDto(UserRoomDto oldUser)
        {
            // The copy keeps identity and call state but clears Code, so a copied entry never
            // carries the previous group code.
            Name = oldUser.Name;
            PeerId = oldUser.PeerId;
            Group = oldUser.Group;
            TipoVideoCallUser = oldUser.TipoVideoCallUser;
            InVideoCall = oldUser.InVideoCall;
            Code = null;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Nome do usuário
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// PeerId ID de conexão do usuário
        /// </summary>
        public string PeerId { get; set; }

        /// <summary>
        /// Código do grupo
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Código do grupo do SignalR
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Informa o tipo de usuário
        /// </summary>
        public TipoVideoCallUser TipoVideoCallUser { get; set; }

        /// <summary>
        /// Informa se está na vídeo chamada
        /// </summary>
        public bool InVideoCall { get; set; }

        #endregion
    }
}
