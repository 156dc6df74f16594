using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using System;
using System.Collections.Generic;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.VideoCall
{
    /// <summary>
    /// Classe de usuário atendente
    /// </summary>
    public class AtendenteDto
    {
        #region Construtor

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public AtendenteDto()
        {
            MetadataVideoCall = new MetadataVideoCallDto();
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public AtendenteDto(VideoCallUser videoCallUser, IList<Traducao> traducoes)
        {
            // The hub group is the call's Id, so VideoCall must be loaded; a null VideoCall throws
            // here.
            HubGroup = videoCallUser.VideoCall.Id.ToString();
            Nome = videoCallUser.Nome;
            DadosAdicionais = videoCallUser.DadosAdicionais;
            RequisitanteNome = videoCallUser.VideoCall.GetRequisitante()?.Nome;
            // GetRequisitante is called three times and each use is null-guarded, so a call
            // without a requester leaves the name, acceptance date and extra data empty.
            DataAceiteRequisitante = videoCallUser.VideoCall.GetRequisitante()?.TermoUso?.DataAceite;
            // With no requester, the title ends with "- " and nothing after it.
            Titulo = $"[{videoCallUser.VideoCall.DataAgendamento:dd/MM/yyyy HH:mm}hs] - {RequisitanteNome}";
            // This overwrites the value set a few lines above: the attendant's extra data, a
            // newline, then the requester's, so the result always contains the newline even when
            // both are empty.
            DadosAdicionais = $"{DadosAdicionais}{Environment.NewLine}{videoCallUser.VideoCall.GetRequisitante()?.DadosAdicionais}";
            MetadataVideoCall = new MetadataVideoCallDto();
            Tema = AppAuth.GetTheme(videoCallUser.VideoCall.AppAuthId);
            // A missing type is shown as Atendente.
            TipoVideoCallUser = videoCallUser.TipoVideoCallUser ?? Enums.TipoVideoCallUser.Atendente;
            Traducoes = traducoes;
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Informa o tipo do atendente
        /// </summary>
        public TipoVideoCallUser TipoVideoCallUser { get; set; }

        /// <summary>
        /// Nome do atendente
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Grupo do HUB
        /// </summary>
        public string HubGroup { get; set; }

        /// <summary>
        /// Título
        /// </summary>
        public string Titulo { get; set; }

        /// <summary>
        /// Dados adicionais
        /// </summary>
        public string DadosAdicionais { get; set; }

        /// <summary>
        /// Informa o nome do requisitante
        /// </summary>
        public string RequisitanteNome { get; set; }

        /// <summary>
        /// Informa a data do aceite do requisitante
        /// </summary>
        public DateTime? DataAceiteRequisitante { get; set; }

        /// <summary>
        /// Metadata da videochamada
        /// </summary>
        public MetadataVideoCallDto MetadataVideoCall { get; set; }

        /// <summary>
        /// Informa o tema
        /// </summary>
        public string Tema { get; set; }

        /// <summary>
        /// Traduções
        /// </summary>
        public IList<Traducao> Traducoes { get; set; }

        #endregion
    }
}
