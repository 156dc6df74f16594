/*
 * Represents one financial movement, such as a payable or receivable installment. Its dates are
 * normalized through SetTime(0, 0, 0) by the property setters. Each setter stores the raw value
 * first and then calls a private Set method that overwrites it, or leaves it as is when the value
 * is default. Setting DataPagamento or a non-default AtendimentoId also changes the status, so the
 * order in which properties are assigned matters. Installments can point to a
 * MovimentacaoFinanceiraPrincipal.
 */
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class MovimentacaoFinanceira : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// Assigns through the property, so the current moment is normalized by SetDataMovimentacao
        /// like any other value.
        /// </summary>
        public MovimentacaoFinanceira()
        {
            this.DataMovimentacao = DateTime.Now;
        }

        [Obrigatorio]
        public TipoMovimentacaoFinanceira TipoMovimentacaoFinanceira { get; set; }

        [Obrigatorio]
        public Conta Conta { get; set; }

        public CentroCusto CentroCusto { get; set; }

        public FormaPagamento FormaPagamento { get; set; }

        [Obrigatorio]
        public Pessoa Responsavel { get; set; }

        private DateTime _dataMovimentacao;

        [Obrigatorio]
        public DateTime DataMovimentacao
        {
            get => _dataMovimentacao;
            set
            {
                _dataMovimentacao = value;
                SetDataMovimentacao(value);
            }

        }

        private DateTime _dataVencimento;

        private DateTime? _dataPagamento;

        [Obrigatorio]
        public DateTime DataVencimento
        {
            get => _dataVencimento;
            set
            {
                _dataVencimento = value;
                SetDataVencimento(value);
            }
        }

        public DateTime? DataPagamento
        {
            get => _dataPagamento;
            set
            {
                _dataPagamento = value;
                SetDatapagamento(value);
            }
        }

        [Obrigatorio, TamanhoString(100)]
        public string Descricao { get; set; }

        [Obrigatorio]
        public decimal ValorOriginal { get; set; }

        [Obrigatorio]
        public decimal Desconto { get; set; }

        [Obrigatorio]
        public decimal Acrescimo { get; set; }

        [Obrigatorio]
        public decimal ValorFinal { get; set; }

        [Obrigatorio]
        public int NumeroParcela { get; set; }

        /// <summary>
        /// Writes to the entity passed in, not to this instance. It builds Descricao from that
        /// entity's Responsavel.NomeFantasia followed by a fixed Portuguese phrase. A null
        /// Responsavel raises NullReferenceException.
        /// </summary>
        public void DescricaoForRecibo(MovimentacaoFinanceira entity)
        {
            entity.Descricao = entity.Responsavel.NomeFantasia + " Referente à um atendimento";
        }

        [Obrigatorio]
        public StatusMovimentacaoFinanceira StatusMovimentacaoFinanceira { get; set; }

        public bool Cancelado { get; set; }

        [TamanhoString(20)]
        public string NumeroDocumento { get; set; }

        public TipoDocumento? TipoDocumento { get; set; }

        [Obrigatorio]
        public decimal Saldo { get; set; }

        public int Parcela { get; set; }

        public MovimentacaoFinanceira MovimentacaoFinanceiraPrincipal { get; set; }

        /// <summary>
        /// Formats the installment position. For example Parcela 2 and NumeroParcela 3 give "2 de
        /// 3".
        /// </summary>
        public string ParcelaString 
            => this.Parcela.ToString() + " de " + this.NumeroParcela.ToString();

        public long? AtendimentoId
        {
            get => _atendimentoId;
            set
            {
                _atendimentoId = value;
                SetAtendimentoId(value);
            }
        }

        private long? _atendimentoId { get; set; }

        /// <summary>
        /// A default DateTime returns early, so the default value already stored by the setter
        /// stays unchanged. Any other value is replaced with its SetTime(0, 0, 0) result.
        /// </summary>
        private void SetDataMovimentacao(in DateTime value)
        {
            if (value.IsNullOrDefault())
                return;

            _dataMovimentacao = value.SetTime(0, 0, 0);
        }

        private void SetDataVencimento(in DateTime value)
        {
            if (value.IsNullOrDefault())
                return;

            _dataVencimento = value.SetTime(0, 0, 0);
        }

        /// <summary>
        /// Null or default leaves the raw value that the setter stored. Any real date is normalized
        /// and also forces the status to Pago. Because of this, assigning
        /// StatusMovimentacaoFinanceira before DataPagamento loses the earlier status.
        /// </summary>
        private void SetDatapagamento(DateTime? value)
        {
            if (!value.HasValue || value.Value.IsNullOrDefault())
                return;

            _dataPagamento = value.Value.SetTime(0, 0, 0);

            this.StatusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Pago;
        }

        /// <summary>
        /// A null or default id changes nothing beyond storing it. Any other id marks the movement
        /// as settled on the spot. Its three dates become now, it becomes a receivable, and it is
        /// set to Pago.
        /// </summary>
        private void SetAtendimentoId(long? atendimentoId)
        {
            if (atendimentoId.IsNullOrDefault())
                return;

            var dataAtual = DateTime.Now;

            // Each assignment goes through its property setter, so all three dates are normalized,
            // and DataPagamento sets Pago as well.
            DataMovimentacao = dataAtual;
            DataVencimento = dataAtual;
            DataPagamento = dataAtual;
            TipoMovimentacaoFinanceira = TipoMovimentacaoFinanceira.Receber;
            StatusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Pago;
        }

        public Faturamento Faturamento { get; set; }
    }
}
