/*
 * Surgery progress numbered by position: EmAndamento 0, Concluida 1, NaoIniciada 2. The default
 * value therefore reads as in progress, not as not started.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    public enum StatusCirurgia
    {
        [Description("Em Andamento")]
        [EnumMember(Value = "main.statusCirurgia.emAndamento")]
        EmAndamento,

        [Description("Concluída")]
        [EnumMember(Value = "main.statusCirurgia.concluida")]
        Concluida,

        [Description("Não Iniciada")]
        [EnumMember(Value = "main.statusCirurgia.naoIniciada")]
        NaoIniciada
    }
}
