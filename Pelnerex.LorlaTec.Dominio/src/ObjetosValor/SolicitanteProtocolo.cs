/*
 * Two requester kinds: Omesmo is 1 and Terceiro follows as 2, so 0, which an unset field holds,
 * names neither.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum SolicitanteProtocolo
    {
        [Description("O mesmo")]
        [EnumMember(Value = "main.solicitanteProtocolo.omesmo")]
        Omesmo = 1,

        [Description("Terceiro")]
        [EnumMember(Value = "main.solicitanteProtocolo.terceiro")]
        Terceiro
    }
}
