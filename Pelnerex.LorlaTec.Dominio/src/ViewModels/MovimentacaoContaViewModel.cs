/*
 * One account movement line: account, optional payment date, counterpart name, movement type and
 * amount, plus the account balance before and after. The balances are stored as given and are not
 * derived from Valor here.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class MovimentacaoContaViewModel
    {
        public long Id { get; set; }
        public Conta Conta { get; set; }
        /// <summary>
        /// Null when no payment date is recorded.
        /// </summary>
        public DateTime? DataPagamento { get; set; }
        public string Pessoa { get; set; }
        public TipoMovimentacaoFinanceira TipoMovimentacaoFinanceira { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorInicialConta { get; set; }
        public decimal ValorFinalConta { get; set; }
        public string ResponsavelMovimentacao { get; set; }

    }
}
