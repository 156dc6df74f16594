/*
 * Names the external integration targets. Nenhum is 0, so a field left unset means no integration,
 * and Dratarel is 1.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    public enum SistemaIntegracao
    {
        [Description("Nenhum")]
        [EnumMember(Value = "main.sistemaIntegracao.nenhum")]
        Nenhum = 0,

        [Description("Dratarel")]
        [EnumMember(Value = "main.sistemaIntegracao.dratarel")]
        Dratarel = 1
    }
}
