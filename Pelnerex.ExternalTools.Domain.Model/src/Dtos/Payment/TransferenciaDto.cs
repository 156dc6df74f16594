using System;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.Payment
{
    /// <summary>
    /// Classe de trnasferência
    /// </summary>
    public class TransferenciaDto
    {
        /// <summary>
        /// Tipo de Transferência
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Quantos esta sendo transferido
        /// </summary>
        public decimal Amount { get; set; }
    }
}
