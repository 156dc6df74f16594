using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    /// <summary>
    /// Scheduled video call with its participants. Users is never null after construction, though
    /// callers can assign null later.
    /// </summary>
    public class VideoCall : EntityBaseToken, IAggregateRoot
    {
       /// <summary>
       /// The maximum number of minutes late allowed, 20 by default.
       /// </summary>
       public int MinutosAtrasoMax { get; set; } = 20;
       public IList<VideoCallUser> Users { get; set; } = new List<VideoCallUser>();
  
        public VideoCall()
        {
            Users = new List<VideoCallUser>();
        }

        public VideoCall(string descricao, DateTime dataAgendamento, long entidadeId, string entidadeNome,
                         List<VideoCallUser> users = null, string callback = null)
        {
            Descricao = descricao;
            DataAgendamento = dataAgendamento;
            EntidadeId = entidadeId;
            EntidadeNome = entidadeNome;
            // A null list passed in becomes an empty list, so callers can add to Users straight
            // away.
            Users = users ?? new List<VideoCallUser>();
            CallbackApp = callback;
        }

        [Obrigatorio]
        [TamanhoString(500)]
        public string Descricao { get; set; }

        //Data agendada para o inicio da videoCall
        [Obrigatorio]
        public DateTime DataAgendamento { get; set; }


        //Campo calculado em encerrar, tempo total da chamada em segundos...
        public int TempoSegundos { get; set; }

        //Campo do CDR preenchido com a mensagem inicio
        public DateTime? DataInicio { get; set; }

        //Campo do CDR preenchido com a mensagem encerrar
        public DateTime? DataEncerramento { get; set; }

        //Data de enviado para o fatura
        public DateTime? DataFaturamento { get; set; }

        //Valor txado na chamada utilizando o ContratoLimitePorEvento...
        public decimal? Valor { get; set; }

        // CallbackApp = usado pela procedure para chamar a aplicação; Se null, está disponível para qualquer aplicação.
        public string CallbackApp { get; set; }

        //Exatamente o que é gravado no EntidadeNome na base
        //e trazido com todos os elementos...
        public long? EntidadeId { get; set; }
        public string EntidadeNome { get; set; }

        /// <summary>
        /// Returns the first requester, or null if there is none.
        /// </summary>
        public VideoCallUser GetRequisitante()
        {
            return Users?.FirstOrDefault(x => x.TipoVideoCallUser == TipoVideoCallUser.Requisitante);
        }
        /// <summary>
        /// With no login, it returns the principal attendant. With a login, the value is matched
        /// exactly against the user's e-mail, and any attendant type matches. Returns null if
        /// nothing matches.
        /// </summary>
        public VideoCallUser GetAtendente(string login = null)
        {
            if (string.IsNullOrWhiteSpace(login))
                return Users?.FirstOrDefault(x => x.TipoVideoCallUser == TipoVideoCallUser.AtendentePrincipal);
            
            return Users?.FirstOrDefault(x => x.Email == login && (x.TipoVideoCallUser == TipoVideoCallUser.AtendentePrincipal
                                                || x.TipoVideoCallUser == TipoVideoCallUser.Atendente));
        }
    }
}
