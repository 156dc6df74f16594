using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa os status da conta digital
    /// </summary>
    public enum StatusContaDigital
    {
        /// <summary>
        /// Aguardando envio dos documentos
        /// </summary>
        [Description("entities.statusContaDigital.awaitingDocuments")]
        AwaitingDocuments  = 0,

        /// <summary>
        /// Documentos enviados e em análise
        /// </summary>
        [Description("entities.statusContaDigital.verifying")]
        Verifying = 1,

        /// <summary>
        /// Documentos aprovados
        /// </summary>
        [Description("entities.statusContaDigital.verified")]
        Verified = 2,

        /// <summary>
        /// Conta Ativa Para Uso
        /// </summary>
        [Description("entities.statusContaDigital.active")]
        Active = 3,

        /// <summary>
        /// Conta desativada
        /// </summary>
        [Description("entities.statusContaDigital.inactive")]
        Inactive = 4,

        /// <summary>
        /// Conta foi bloqueada devido a alguma violação
        /// </summary>
        [Description("entities.statusContaDigital.blocked")]
        Blocked = 5
    }
}
