/*
 * Surgical schedule states with explicit values 0 to 7, each used once, declared in an order that
 * differs from the numbers.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    public enum StatusAgendaCirurgica
    {
        [Description("Em Análise")]
        [EnumMember(Value = "main.statusAgendaCirurgica.emAnalise")]
        EmAnalise = 1,

        [Description("Aguardando Informações")]
        [EnumMember(Value = "main.statusAgendaCirurgica.aguardandoInformacoes")]
        AguardandoInformacoes = 2,

        [Description("Aguardando Autorização")]
        [EnumMember(Value = "main.statusAgendaCirurgica.aguardandoAutorizacao")]
        AguardandoAutorizacao = 3,

        [Description("Aguardando Materiais")]
        [EnumMember(Value = "main.statusAgendaCirurgica.aguardandoMateriais")]
        AguardandoMateriais = 4,

        [Description("Confirmada")]
        [EnumMember(Value = "main.statusAgendaCirurgica.confirmada")]
        Confirmada = 5,

        /// <summary>
        /// Cancelada is 7 and written before Concluida, which is 6, so sorting by value puts
        /// Concluida first.
        /// </summary>
        [Description("Cancelada")]
        [EnumMember(Value = "main.statusAgendaCirurgica.cancelada")]
        Cancelada = 7,

        /// <summary>
        /// Pendente is 0 though declared near the end, so a schedule whose status was never set
        /// reads as pending.
        /// </summary>
        [Description("Pendente")]
        [EnumMember(Value = "main.statusAgendaCirurgica.pendente")]
        Pendente = 0,

        [Description("Concluída")]
        [EnumMember(Value = "main.statusAgendaCirurgica.concluida")]
        Concluida = 6
    }
}
