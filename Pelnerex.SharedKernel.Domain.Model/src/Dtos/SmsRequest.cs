/*
 * Carries an SMS send request: destination, origin, template type with tag values, entity
 * reference, whether accented characters are allowed, and optional schedule and callback fields.
 */
using Pelnerex.SharedKernel.Domain.Model.Enums;
using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{

    public class SmsRequest
    {

        public SmsRequest()
        {
            PodeAcentuacao = false;
        }

        /// <summary>
        /// DataAgendamento and CallbackApp are not parameters here, so they stay null until set
        /// through their properties.
        /// </summary>
        public SmsRequest(string numeroDestino, string origem, TipoTemplate tipoTemplate, long? entidadeId, string entidadeNome, Dictionary<string, string> tags, bool podeAcentuacao = false)
        {
            Origem = origem;
            NumeroDestino = numeroDestino;
            TipoTemplate = tipoTemplate;
            EntidadeId = entidadeId;
            EntidadeNome = entidadeNome;
            Tags = tags;
            PodeAcentuacao = podeAcentuacao;
        }

        public string NumeroDestino { get; set; }
        public string Origem { get; set; }

        public bool PodeAcentuacao { get; set; }
        /// <summary>
        /// Null means no scheduled time is given.
        /// </summary>
        public DateTime? DataAgendamento { get; set; }
        public string CallbackApp { get; set; }

        public long? EntidadeId { get; set; }
        public string EntidadeNome { get; set; }
        public TipoTemplate TipoTemplate { get; set; }
        public Dictionary<string, string> Tags { get; set; }
    }

    
}
