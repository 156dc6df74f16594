using System;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.Payment
{
    /// <summary>
    /// Classe de documento
    /// </summary>
    public class DocumentoDto
    {
        /// <summary>
        /// Id do dodumento em PaymentGateway
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Tipo do documento
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Descrição do documento
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Status da aprovação
        /// </summary>
        public string ApprovalStatus { get; set; }

        /// <summary>
        /// Motivo da rejeição
        /// </summary>
        public string RejectionReason { get; set; }

        /// <summary>
        /// Detalhes da rejeição
        /// </summary>
        public string Details { get; set; }
    }
}
