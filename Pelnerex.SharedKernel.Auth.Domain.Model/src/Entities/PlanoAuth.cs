/*
 * Describes an application's pricing plan: its billing type, SMS, video call and storage limits,
 * trial and minimum term lengths, and price bands by user count. ContratoAuth.GetFaixaValor reads
 * Faixas to price a contract, and ContratoHistoricoAuth reads ExperienciaDias to build trial
 * entries.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class PlanoAuth : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public AppAuth AppAuth { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }

        [Obrigatorio]
        public TipoPlano TipoPlano { get; set; }

        private DateTime? _dataDesativacao;
        
        public DateTime? DataDesativacao
        {
            get => _dataDesativacao;
            set => _dataDesativacao = value;
        }

        public int SmsMaximoMes { get; set; }

        public decimal SmsValorUnitario { get; set; }

        public int VideoCallMaximoMes { get; set; }

        public decimal VideoCallValorUnitario { get; set; }

        public int StorageMaximoUso { get; set; }

        /// <summary>
        /// The trial and the minimum term both default to 30 days.
        /// </summary>
        public int ExperienciaDias { get; set; } = 30;

        public int VigenciaMinimaDias { get; set; } = 30;

        public IList<PlanoFaixaAuth> Faixas { get; set; } = new List<PlanoFaixaAuth>();

        /// <summary>
        /// A monthly maximum of zero or less means the feature is off.
        /// </summary>
        public bool VideoCallIsActive => VideoCallMaximoMes > 0;

        public bool SmsIsActive => SmsMaximoMes > 0;
    }
}
