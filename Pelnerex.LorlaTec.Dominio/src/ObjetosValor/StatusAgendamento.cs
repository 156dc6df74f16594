/*
 * Appointment states with explicit values 0 and 2 to 6. No member has 1, so casting 1 to this type
 * gives a value with no name.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    public enum StatusAgendamento
    {
        /// <summary>
        /// Agendado is 0, the value an unassigned status field holds.
        /// </summary>
        [Description("Agendado")]
        [EnumMember(Value = "main.statusAgendamento.agendado")]
        Agendado = 0,

        [Description("Confirmado")]
        [EnumMember(Value = "main.statusAgendamento.confirmado")]
        Confirmado = 2,

        [Description("Cancelado")]
        [EnumMember(Value = "main.statusAgendamento.cancelado")]
        Cancelado = 3,

        [Description("Finalizado")]
        [EnumMember(Value = "main.statusAgendamento.finalizado")]
        Finalizado = 4,

        [Description("Em Espera")]
        [EnumMember(Value = "main.statusAgendamento.emEspera")]
        EmEspera = 5,

        [Description("Prioridade")]
        [EnumMember(Value = "main.statusAgendamento.prioridade")]
        Prioridade = 6
    }
}
