/*
 * Models one financial entry with its account, person, dates, values, instalment data and status.
 * The status is not stored as given: its setter recomputes it from Cancelado and DataPagamento, so
 * those fields must be set before StatusMovimentacaoFinanceira for the result to reflect them.
 * ParcelaString formats the instalment position for display.
 */
using System;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class MovimentacaoFinanceira : EntidadeBase, IAggregateRoot
    {
        private StatusMovimentacaoFinanceira _statusMovimentacaoFinanceira;

        public MovimentacaoFinanceira() { }

        /// <summary>
        /// The argument is ignored and the status is derived. It is Aberto by default, Cancelado
        /// when the flag is set, and Pago when a payment date exists. Pago is checked last, so an
        /// entry that is both cancelled and has a payment date ends up Pago.
        /// </summary>
        private void SetStatusMovimentacaoFinanceira(StatusMovimentacaoFinanceira value)
        {
            this._statusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Aberto;
            if (this.Cancelado)
            {
                this._statusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Cancelado;
            }
            if (this.DataPagamento.HasValue)
            {
                this._statusMovimentacaoFinanceira = StatusMovimentacaoFinanceira.Pago;
            }
        }

        public string ParcelaString
        {
            get
            {
                // For example, Parcela 2 and NumeroParcela 5 give "2 de 5". A null Parcela gives
                // an empty string even when NumeroParcela is set.
                if (!Parcela.HasValue) return "";else
                    return Parcela.ToString() + " de " + NumeroParcela.ToString();
            }
       }

        [Obrigatorio]
        public TipoMovimentacaoFinanceira TipoMovimentacaoFinanceira { get; set; }
        [Obrigatorio]
        public Conta Conta { get; set; }
        public CentroCusto CentroCusto { get; set; }
        public FormaPagamento? FormaPagamento { get; set; }

        [Obrigatorio]
        public Pessoa Pessoa { get; set; }


        [Obrigatorio]
        public DateTime DataMovimentacao { get; set; }

        [Obrigatorio]
        public DateTime DataVencimento { get; set; }

        public DateTime? DataPagamento { get; set; }

        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }

        [Obrigatorio]
        public decimal ValorOriginal { get; set; }
        [Obrigatorio]
        public decimal Desconto { get; set; }
        [Obrigatorio]
        public decimal Acrescimo { get; set; }

        /// <summary>
        /// Nothing in this class computes ValorFinal from ValorOriginal, Desconto or Acrescimo, or
        /// keeps Saldo in step, so callers set each value.
        /// </summary>
        [Obrigatorio]
        public decimal ValorFinal { get; set; }

        [Obrigatorio]
        public int NumeroParcela { get; set; }

        public int? Parcela { get; set; }
        public MovimentacaoFinanceira MovimentacaoFinanceiraPrincipal { get; set; }

        [Obrigatorio]
        public UsuarioMed ResponsavelMovimentacao { get; set; }

        [Obrigatorio]
        public StatusMovimentacaoFinanceira StatusMovimentacaoFinanceira
        {
            get
            {
                return _statusMovimentacaoFinanceira;
            }
            set
            {
                // SetStatusMovimentacaoFinanceira overwrites this assignment at once. The stored
                // status depends only on Cancelado and DataPagamento at the moment of assignment,
                // and later changes to them do not update it until the setter runs again.
                _statusMovimentacaoFinanceira = value;
                SetStatusMovimentacaoFinanceira(value);
            }
        }

        public bool Cancelado { get; set; }
        public Faturamento Faturamento { get; set; }
        [TamanhoString(20)]
        public string NumeroDocumento { get; set; }
        public TipoDocumento? TipoDocumento { get; set; }
        [Obrigatorio]
        public decimal Saldo { get; set; }
    }
}
