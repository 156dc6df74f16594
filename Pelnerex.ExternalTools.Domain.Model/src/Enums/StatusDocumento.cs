using System.ComponentModel;

namespace Pelnerex.ExternalTools.Domain.Model.Enums
{
    /// <summary>
    /// Informa o status do documento
    /// </summary>
    public enum StatusDocumento
    {
        /// <summary>
        /// Aguardando envio
        /// </summary>
        [Description("entities.statusDocumento.awaiting")]
        Awaiting = 0,

        /// <summary>
        /// Documento em análise
        /// </summary>
        [Description("entities.statusDocumento.verifying")]
        Verifying = 1,

        /// <summary>
        /// Documento aprovado
        /// </summary>
        [Description("entities.statusDocumento.approved")]
        Approved = 2,

        /// <summary>
        /// Documento rejeitado
        /// </summary>
        [Description("entities.statusDocumento.rejected")]
        Rejected = 3
    }
}
