namespace Pelnerex.ExternalTools.Domain.Model.Dtos.VideoCall
{
    /// <summary>
    /// Classe de MetadataVideoCallDto
    /// </summary>
    public class MetadataVideoCallDto
    {
        /// <summary>
        /// Quantidade de segundos
        /// </summary>
        public int Seconds { get; set; }

        /// <summary>
        /// Dados enviados
        /// </summary>
        public decimal Sent { get; set; }

        /// <summary>
        /// Dados recebidos
        /// </summary>
        public decimal Recv { get; set; }

        /// <summary>
        /// Dados enviados por via relay
        /// </summary>
        public decimal SentTurn { get; set; }

        /// <summary>
        /// Dados recebidos por via relay
        /// </summary>
        public decimal RecvTurn { get; set; }

        /// <summary>
        /// Dados enviados por via conexão direta
        /// </summary>
        public decimal SentStun { get; set; }

        /// <summary>
        /// Dados recebidos por via conexão direta
        /// </summary>
        public decimal RecvStun { get; set; }
    }
}
