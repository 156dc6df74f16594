using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o tipo da conta bancária
    /// </summary>
    public enum TipoContaBancaria
    {
        /// <summary>
        /// Conta corrente
        /// </summary>
        [Description("entities.tipoContaBancaria.contaCorrente")]
        ContaCorrente = 0,

        /// <summary>
        /// Conta poupança
        /// </summary>
        [Description("entities.tipoContaBancaria.contaPoupanca")]
        ContaPoupanca = 1
    }
}
