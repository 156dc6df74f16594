namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Enumeração das ordens de classificação do relatório
    /// </summary>
    public enum OrdemRelatorio
    {
        /// <summary>
        /// Data de execução
        /// </summary>
        DataExecucao = 1,

        /// <summary>
        /// Nome do beneficiário
        /// </summary>
        NomeBeneficiario = 2,

        /// <summary>
        /// Número do cartão
        /// </summary>
        NumeroCartao = 3,

        /// <summary>
        /// Número da guia na operadora
        /// </summary>
        NumeroGuiaOperadora = 4
    }
}
