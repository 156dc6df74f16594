/*
 * Numbers the days of the week from Domingo = 1 to Sabado = 7, each with a Portuguese label and a
 * main.diaSemana key. Members are declared starting from Segunda, but the values count from
 * Sunday.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente aos Dias da Semana
    /// </summary>
    public enum DiaSemana
    {
        [Description("Segunda")]
        [EnumMemberAttribute(Value = "main.diaSemana.segunda")]
        Segunda = 2,

        [Description("Terça")]
        [EnumMemberAttribute(Value = "main.diaSemana.terca")]
        Terca = 3,

        [Description("Quarta")]
        [EnumMemberAttribute(Value = "main.diaSemana.quarta")]
        Quarta = 4,
        
        [Description("Quinta")]
        [EnumMemberAttribute(Value = "main.diaSemana.quinta")]
        Quinta = 5,
        
        [Description("Sexta")]
        [EnumMemberAttribute(Value = "main.diaSemana.sexta")]
        Sexta = 6,
        
        [Description("Sábado")]
        [EnumMemberAttribute(Value = "main.diaSemana.sabado")]
        Sabado = 7,
        
        /// <summary>
        /// Domingo is declared last yet holds 1, so GetValues lists it first. Each value equals
        /// System.DayOfWeek plus one: Wednesday (3) matches Quarta (4), and Sunday (0) matches
        /// Domingo (1).
        /// </summary>
        [Description("Domingo")]
        [EnumMemberAttribute(Value = "main.diaSemana.domingo")]
        Domingo = 1
    }
}
