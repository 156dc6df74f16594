/*
 * Batch submission states: NaoEnviado is 1, EmAnalise, Rejeitado and Processado follow implicitly
 * as 2, 3 and 4, and Removido jumps to 9.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum StatusEnvioLote
    {
        [Description("Não Enviado")]
        [EnumMember(Value = "main.statusEnvioLote.naoEnviado")]
        NaoEnviado = 1,

        [Description("Em Análise")]
        [EnumMember(Value = "main.statusEnvioLote.emAnalise")]
        EmAnalise,

        [Description("Rejeitado")]
        [EnumMember(Value = "main.statusEnvioLote.rejeitado")]
        Rejeitado,

        [Description("Processado")]
        [EnumMember(Value = "main.statusEnvioLote.processado")]
        Processado,

        /// <summary>
        /// Removido = 9 leaves 5 to 8 unused, and 0 has no member either.
        /// </summary>
        [Description("Removido")]
        [EnumMember(Value = "main.statusEnvioLote.removido")]
        Removido = 9
    }
}
