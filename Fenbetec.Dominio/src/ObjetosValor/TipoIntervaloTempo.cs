/*
 * Interval units used by IAgendamento, from Segundo to Mes plus NaoRepetir; data-contract
 * serialization writes each EnumMember value instead of the member name.
 */
using System.Runtime.Serialization;

namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoIntervaloTempo
    {
        [EnumMember(Value = "menu.segundo")]
        Segundo,
        [EnumMember(Value = "menu.minuto")]
        Minuto,
        [EnumMember(Value = "menu.hora")]
        Hora,
        [EnumMember(Value = "menu.dia")]
        Dia,
        [EnumMember(Value = "menu.semana")]
        Semana,
        [EnumMember(Value = "menu.mes")]
        Mes,
        [EnumMember(Value = "menu.nao.repetir")]
        NaoRepetir
    }
}
