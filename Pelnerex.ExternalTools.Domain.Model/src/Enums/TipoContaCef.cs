using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o tipo de operação vai ser utilizado junto com o numero da conta,
    /// pois a Caixa e seus severos antigos ainda utilizam a conta original com 6 caracteres
    /// Para resolver esse problema, junta junto a conta e operação e coloca a operação como zero (caso existente)
    /// https://juno.atlassian.net/wiki/spaces/DOC/pages/1090076707/Contas+bancarias
    /// </summary>
    public enum TipoContaCef
    {
        #region Geral

        /// <summary>
        /// Tipo 001 - Pessoa Física – Conta Corrente
        /// </summary>
        [Description("entities.tipoContaCef.tipo001")]
        Tipo001 = 1,

        /// <summary>
        /// Tipo 002 - Pessoa Física – Conta Corrente Sistema Antigo
        /// </summary>
        [Description("entities.tipoContaCef.tipo002")]
        Tipo002 = 2,

        /// <summary>
        /// Tipo 003 - Pessoa Física - Conta Poupança
        /// </summary>
        [Description("entities.tipoContaCef.tipo003")]
        Tipo003 = 3,

        /// <summary>
        /// Tipo 006 - Conta FGTS
        /// </summary>
        [Description("entities.tipoContaCef.tipo006")]
        Tipo006 = 6,

        /// <summary>
        /// Tipo 007 - Conta FGTS
        /// </summary>
        [Description("entities.tipoContaCef.tipo007")]
        Tipo007 = 7,

        /// <summary>
        /// Tipo 013 - Pessoa Jurídica - Conta Corrente
        /// </summary>
        [Description("entities.tipoContaCef.tipo013")]
        Tipo013 = 13,

        /// <summary>
        /// Tipo 022 - Pessoa Física – Conta Corrente com Cheque Azul Banco Postal
        /// </summary>
        [Description("entities.tipoContaCef.tipo022")]
        Tipo022 = 22,

        /// <summary>
        /// Tipo 023 - Pessoa Física – Conta Corrente com Cheque Azul Banco Postal
        /// </summary>
        [Description("entities.tipoContaCef.tipo023")]
        Tipo023 = 23,

        /// <summary>
        /// Tipo 28 – Pessoa Jurídica – Conta Corrente com Cheque Azul Banco Postal
        /// </summary>
        [Description("entities.tipoContaCef.tipo028")]
        Tipo028 = 28,

        /// <summary>
        /// Tipo 31 - Conta Investimento
        /// </summary>
        [Description("entities.tipoContaCef.tipo031")]
        Tipo031 = 31,

        /// <summary>
        /// Tipo 043 - Poupança Nova
        /// </summary>
        [Description("entities.tipoContaCef.tipo043")]
        Tipo043 = 43


        #endregion
    }
}
