using System.Collections.Generic;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    /// <summary>
    /// Queued SMS. New messages start as Pendente.
    /// </summary>
    public class Sms : EntityBaseToken, IAggregateRoot
    {
        public StatusSms StatusSms { get; set; } = StatusSms.Pendente;

        public Sms() { }

        public Sms(string numeroDestino, string origem, string entidadeNome, long? entidadeId,
                   TipoTemplate tipoTemplate, Dictionary<string, string> tags, string mensagem = null)
        {
            NumeroDestino = numeroDestino;
            Origem = origem;
            EntidadeNome = entidadeNome;
            EntidadeId = entidadeId;
            TipoTemplate = tipoTemplate;
            Tags = tags;
            Mensagem = mensagem;
        }

        public long? EntidadeId { get; set; }
        public string EntidadeNome { get; set; }
        
        public string Origem { get; set; }
        
        [Obrigatorio]
        [TamanhoString(11, 20)]
        public string NumeroDestino { get; set; }

        //Pode ser vazio se for selecionado o tipo template
        [Obrigatorio]
        public string Mensagem { get; set; }

        //Utilizado para agendamento de SMS. Se preenchido, SMS não será enviado imediatamente.
        public DateTime? DataAgendamento { get; set; }

        //Quando foi proccessado e salvo pelo KronoScripts com status Enviando ou Serviço Indisponivel
        public DateTime? DataEnvio { get; set; }

        //Quando retornou algo da operadora. Eles faturam por momento de entrega o envio
        public DateTime? DataFaturamento { get; set; }

        //Definindo um numero de quantidades de SMS que ira pegar...
        public int Quantidade { get; set; }

        public decimal? Valor { get; set; }

        //Definindo o template
        public TipoTemplate TipoTemplate { get; set; }

        //Obrigatorio pegar um retorno durante o envio...
        public string Detalhe { get; set; }

        public string  Shortcode { get; set; }

        public string  Operadora { get; set; }

        public string Resposta { get; set; }

        // CallbackApp = usado pela procedure para chamar a aplicação; Se null, está disponível para qualquer aplicação.
        public string CallbackApp { get; set; }

        // Tags são usadas para substituições no template (PALAVRA x VALOR)
        public Dictionary<string, string> Tags { get; set; }

        // Aceita muita gente é unicode 
        public bool PodeAcentuacao { get; set; }
        
        //Gera o identificador unico para lote e protocolo
        public string GetIdentifiador()
        {
            return $"{AppAuthNome}{GetSeparadorIdentifiador()}{Id}";
        }

        /// <summary>
        /// Used by the code that splits identifiers back apart. Changing it breaks identifiers
        /// already stored.
        /// </summary>
        public static string GetSeparadorIdentifiador()
        {
            return "-";
        }
    }
}
