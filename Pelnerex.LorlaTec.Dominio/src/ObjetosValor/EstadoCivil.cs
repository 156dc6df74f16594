/*
 * Enumerates marital statuses as int values 1 to 5, from Solteiro to Viuvo, each with a Portuguese
 * label and a main.estadoCivil key. Zero has no member, so an unassigned EstadoCivil field reads
 * as an undefined value rather than as Solteiro.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Descrição: Enum referente ao Estado Civil do indivíduo
    /// </summary>
    public enum EstadoCivil
    {
        [Description("Solteiro(a)")]
        [EnumMemberAttribute(Value = "main.estadoCivil.solteiro")]
        Solteiro = 1,
        [Description("União Estável")]
        [EnumMemberAttribute(Value = "main.estadoCivil.uniaoEstavel")]
        UniaoEstavel = 2,
        [Description("Casado(a)")]
        [EnumMemberAttribute(Value = "main.estadoCivil.casado")]
        Casado = 3,
        [Description("Divorciado(a)")]
        [EnumMemberAttribute(Value = "main.estadoCivil.divorciado")]
        Divorciado = 4,
        [Description("Viúvo(a)")]
        [EnumMemberAttribute(Value = "main.estadoCivil.viuvo")]
        Viuvo = 5
    }
}
