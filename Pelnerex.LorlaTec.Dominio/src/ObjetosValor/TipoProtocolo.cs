using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de protocolo
    /// </summary>
    public enum TipoProtocolo
    {
        /// <summary>
        /// Elogio
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.elogio")]
        [Description("Elogio")]
        Elogio = 1,

        /// <summary>
        /// Reclamação
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.reclamacao")]
        [Description("Reclamação")]
        Reclamacao = 2,

        /// <summary>
        /// Denúncia
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.denuncia")]
        [Description("Denúncia")]
        Denuncia = 3,

        /// <summary>
        /// Sugestão
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.sugestao")]
        [Description("Sugestão")]
        Sugestao = 4,

        /// <summary>
        /// Dúvida
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.duvida")]
        [Description("Dúvida")]
        Duvida = 5,

        /// <summary>
        /// Solicitação
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.solicitacao")]
        [Description("Solicitação")]
        Solicitacao = 6,

        /// <summary>
        /// Demanda Interna
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.demandaInterna")]
        [Description("Demanda Interna")]
        DemandaInterna = 7,

        /// <summary>
        /// Encaminhamento
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.encaminhamento")]
        [Description("Encaminhamento")]
        Encaminhamento = 8,

        /// <summary>
        /// Reembolso
        /// </summary>
        [EnumMember(Value = "main.tipoProtocolo.reembolso")]
        [Description("Reembolso")]
        Reembolso = 9
    }
}
