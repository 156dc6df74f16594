namespace Pelnerex.ExternalTools.Domain.Model.Dtos.Payment
{
    /// <summary>
    /// Classe de saldo
    /// </summary>
    public class SaldoDto
    {
        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public SaldoDto()
        {
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="saldoTotal">Saldo total</param>
        /// <param name="saldoLiberar">Saldo a liberar</param>
        /// <param name="saldoDisponivel">Saldo disponível</param>
        public SaldoDto(decimal saldoTotal, decimal saldoLiberar, decimal saldoDisponivel)
        {
            // The three balances are stored as given; nothing here enforces that total equals the
            // amount to release plus the available amount.
            SaldoTotal = saldoTotal;
            SaldoLiberar = saldoLiberar;
            SaldoDisponivel = saldoDisponivel;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Saldo Total
        /// </summary>
        public decimal SaldoTotal { get; set; }

        /// <summary>
        /// Saldo a Liberar
        /// </summary>
        public decimal SaldoLiberar { get; set; }

        /// <summary>
        /// Saldo Disponível
        /// </summary>
        public decimal SaldoDisponivel { get; set; }

        #endregion
    }
}
