/*
 * Represents an outgoing email and its delivery state, with recipients, subject, template type,
 * substitution tags, attachments and the related entity. The parameterless constructor only sets
 * StatusEmail to Pendente. The general constructor copies its arguments and does not set
 * StatusEmail, leaving it at the enum's default. The VideoCallUser constructor fills the entity,
 * recipient and template from a video call participant.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using Pelnerex.ExternalTools.Domain.Model.Enums;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    public class Email : EntityBaseToken, IAggregateRoot
    {
        public Email()
        {
            StatusEmail = StatusEmail.Pendente;
        }

        public Email(TipoTemplate tipoTemplate, string assunto, string destino, string remetente,
            Dictionary<string, string> tags, string entidadeNome, long? entidadeId = null, string bcc = null)
        {
            TipoTemplate = tipoTemplate;
            Assunto = assunto;
            Destino = destino;
            Remetente = remetente;
            Tags = tags;
            EntidadeNome = entidadeNome;
            EntidadeId = entidadeId;
            Bcc = bcc;
        }

        /// <summary>
        /// videoCallUser.VideoCall must be non-null, and EntidadeNome takes the runtime type name
        /// of that object. Only Atendente gets VideoCallConvite; every other user type, including
        /// AtendentePrincipal and Requisitante, gets VideoCallConvite2. Assunto, Remetente and Tags
        /// stay unset.
        /// </summary>
        public Email(VideoCallUser videoCallUser)
        {
            EntidadeId = videoCallUser.VideoCall.Id;
            EntidadeNome = videoCallUser.VideoCall.GetType().Name;
            StatusEmail = StatusEmail.Pendente;
            Destino = videoCallUser.Email;

            TipoTemplate = videoCallUser.TipoVideoCallUser == TipoVideoCallUser.Atendente ? TipoTemplate.VideoCallConvite : TipoTemplate.VideoCallConvite2;
        }

        public long? EntidadeId { get; set; }

        public string EntidadeNome { get; set; }

        public StatusEmail StatusEmail { get; set; }

        public TipoTemplate TipoTemplate { get; set; }

        public DateTime? DataEnvio { get; set; }

        [Obrigatorio]
        [TamanhoString(400)]
        public string Destino { get; set; }

        public string Erro { get; set; }

        public string Remetente { get; set; }

        public string Assunto { get; set; }

        public string Cc { get; set; }

        public string Bcc { get; set; }

        public Dictionary<string, string> Tags { get; set; }

        public List<AnexoEmail> Anexos { get; set; }
    }
}
