using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.VideoCall
{
    /// <summary>
    /// Classe de requisitante
    /// </summary>
    public class RequisitanteDto
    {
        #region Construtor
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public RequisitanteDto()
        {
            MetadataVideoCall = new MetadataVideoCallDto();
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public RequisitanteDto(VideoCallUser videoCallUser, string termoUso, string ipClient, IList<Traducao> traducoes)
        {
            DadosAdicionais = videoCallUser.DadosAdicionais;
            Nome = videoCallUser.Nome;
            // This uses VideoCall.ToString(), not VideoCall.Id as the attendant DTO does, so both
            // sides share a hub group only if that ToString returns the Id.
            HubGroup = videoCallUser.VideoCall.ToString();
            // Only the AtendentePrincipal is named; Users must be loaded, and with no principal
            // attendant the name is null and the title ends with "- ".
            var atendente = videoCallUser.VideoCall.Users.FirstOrDefault(x => x.TipoVideoCallUser == TipoVideoCallUser.AtendentePrincipal);
            AtendenteNome = atendente?.Nome;
            Titulo = $"[{videoCallUser.VideoCall.DataAgendamento:dd/MM/yyyy HH:mm}hs] - {AtendenteNome}";
            // A missing type is shown as Requisitante.
            TipoVideoCallUser = videoCallUser.TipoVideoCallUser ?? Enums.TipoVideoCallUser.Requisitante;
            TermoUso = termoUso;
            // Both values come from the accepted term; with no TermoUso, both stay null.
            DataAceiteTermo = videoCallUser.TermoUso?.DataAceite;
            IpClient = ipClient;
            Tema = AppAuth.GetTheme(videoCallUser.VideoCall.AppAuthId);
            Traducoes = traducoes;
            DataAgendamento = videoCallUser.VideoCall.DataAgendamento;
            Aceite = videoCallUser.TermoUso?.Aceite;
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Nome do requisitante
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
        /// Nome do atendente
        /// </summary>
        public string AtendenteNome { get; set; }

        /// <summary>
        /// Informa o tipo de usuário
        /// </summary>
        public TipoVideoCallUser TipoVideoCallUser { get; set; }

        /// <summary>
        /// Metadata da videochamada
        /// </summary>
        public MetadataVideoCallDto MetadataVideoCall { get; set; }

        /// <summary>
        /// Termo de Uso (Documento com HTML)
        /// </summary>
        public string TermoUso { get; set; }

        /// <summary>
        /// Data do aceite do termo
        /// </summary>
        public DateTime? DataAceiteTermo { get; set; }

        /// <summary>
        /// IP do cliente
        /// </summary>
        public string IpClient { get; set; }

        /// <summary>
        /// Informa o tema
        /// </summary>
        public string Tema { get; set; }

        /// <summary>
        /// Traduções
        /// </summary>
        public IList<Traducao> Traducoes { get; set; }

        /// <summary>
        /// Informa o Agendamento da Video Chamada
        /// </summary>
        public DateTime DataAgendamento { get; set; }

        /// <summary>
        /// Informa se o Requisitante aceitou o termo
        /// </summary>
        public bool? Aceite { get; set; }

        /// <summary>
        /// Informa se o Requisitante aceitou o termo (Devido a ser via direct, se não for a opção receptor, sempre vira nula)
        /// </summary>
        public bool TermoIsAccept
        {
            get
            {
                // A null Aceite counts as not accepted.
                if (Aceite.HasValue)
                {
                    return Aceite.Value;
                }

                return false;
            }
        }

        /// <summary>
        /// Data do agendamento é igual a hoje
        /// </summary>
        public bool DataAgendamentoIsToday
        {
            get
            {
                // Compares against the server's local date, so the result depends on the server
                // time zone and on DataAgendamento being stored in that same local time.
                return DataAgendamento.Date == DateTime.Now.Date;
            }
        }

        #endregion
    }
}
