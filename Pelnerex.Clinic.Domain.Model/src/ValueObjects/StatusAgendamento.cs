/*
 * Lists appointment statuses; each named member carries a Description with display text and an
 * EnumMember whose Value is the dotted key a data-contract serializer writes in place of the
 * member name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// Values 1 and 6 are unused; casting either from an int yields an unnamed status. Agendado is
    /// 0 and so the default.
    /// </summary>
    public enum StatusAgendamento
    {
        [Description("Agendado")]
        [EnumMember(Value = "entities.statusAgendamento.agendado")]
        Agendado = 0,
        /// <summary>
        /// Marcado is only an alias sharing value 0, with no attributes of its own, so a lookup
        /// that resolves 0 to the name Marcado finds no Description or EnumMember.
        /// </summary>
        Marcado = Agendado,

        [Description("Confirmado")]
        [EnumMember(Value = "entities.statusAgendamento.confirmado")]
        Confirmado = 2,

        [Description("Cancelado")]
        [EnumMember(Value = "entities.statusAgendamento.cancelado")]
        Cancelado = 3,

        [Description("Finalizado")]
        [EnumMember(Value = "entities.statusAgendamento.finalizado")]
        Finalizado = 4,

        [Description("Em Espera")]
        [EnumMember(Value = "entities.statusAgendamento.emEspera")]
        EmEspera = 5,

        [Description("Em Atendimento")]
        [EnumMember(Value = "entities.statusAgendamento.emAtendimento")]
        EmAtendimento = 7,

        /// <summary>
        /// Value 8 is distinct from Cancelado's 3, so a comparison against Cancelado alone does not
        /// match this status.
        /// </summary>
        [Description("Cancelado pelo Profissional")]
        [EnumMember(Value = "entities.statusAgendamento.canceladoProfissional")]
        CanceladoProfissional = 8,

        [Description("Remarcado")]
        [EnumMember(Value = "entities.statusAgendamento.remarcado")]
        Remarcado = 9,

        [Description("Aguardando Retorno do Assistente")]
        [EnumMember(Value = "entities.statusAgendamento.aguardandoRetornoAssistente")]
        AguardandoRetornoAssistente = 10,
    }
}
