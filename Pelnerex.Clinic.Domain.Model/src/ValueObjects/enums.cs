/*
 * Declares enums used as value objects, with every member tagged by a Description attribute. Two
 * tagging styles appear. In CaraterAtendimento and FiltroRelatorioAgendamento, Description holds
 * readable Portuguese text and EnumMember holds a dotted key. In Cor, EstadoCivil and DiaSemana,
 * Description itself holds the dotted key and there is no EnumMember. Code that reads these
 * attributes must pick the one that fits each enum.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

/// <summary>
/// Representação do objeto de valor CaraterAtendimento
/// </summary>
public enum CaraterAtendimento
{
    /// <summary>
    /// Numbering starts at 1, so default(CaraterAtendimento), which is 0, matches no member.
    /// </summary>
    [Description("Eletiva")]
    [EnumMember(Value = "entities.caraterAtendimento.eletiva")]
    Eletiva = 1,
    [Description("Urgência/Emergência")]
    [EnumMember(Value = "entities.caraterAtendimento.urgenciaEmergencia")]
    UrgenciaEmergencia = 2
}

/// <summary>
/// Representação do objeto de valor Cor
/// </summary>
public enum Cor
{
    [Description("entities.cor.amarela")]
    Amarela = 1,
    [Description("entities.cor.branca")]
    Branca = 2,
    [Description("entities.cor.negra")]
    Negra = 3,
    [Description("entities.cor.parda")]
    Parda = 4
}

/// <summary>
/// Representação do objeto de valor EstadoCivil
/// </summary>
public enum EstadoCivil
{
    [Description("entities.estadoCivil.solteiro")]
    Solteiro = 1,
    [Description("entities.estadoCivil.uniaoEstavel")]
    UniaoEstavel = 2,
    [Description("entities.estadoCivil.casado")]
    Casado = 3,
    [Description("entities.estadoCivil.divorciado")]
    Divorciado = 4,
    [Description("entities.estadoCivil.viuvo")]
    Viuvo = 5
}

/// <summary>
/// Representação do objeto de valor FiltroRelatorioAgendamento
/// </summary>
public enum FiltroRelatorioAgendamento
{
    /// <summary>
    /// Numbering starts at 0, so the default value of this enum is Profissional.
    /// </summary>
    [Description("Profissional")]
    [EnumMember(Value = "entities.relatorioAgendamento.filtro.profissional")]
    Profissional = 0,
    [Description("Convênio")]
    [EnumMember(Value = "entities.relatorioAgendamento.filtro.convneio")]
    Convenio = 1,
    [Description("Procedimentos")]
    [EnumMember(Value = "entities.relatorioAgendamento.filtro.procedimento")]
    Procedimento = 2,
    [Description("Status")]
    [EnumMember(Value = "entities.relatorioAgendamento.filtro.status")]
    Status = 3,
    [Description("Paciente")]
    [EnumMember(Value = "entities.relatorioAgendamento.filtro.paciente")]
    Paciente = 4,
}

/// <summary>
/// Representação do dias da semana
/// </summary>
public enum DiaSemana
{
    /// <summary>
    /// Runs 0 through 6 starting at Sunday, the same numbering as System.DayOfWeek, so a cast
    /// between the two maps each day to its counterpart.
    /// </summary>
    [Description("entities.diaSemana.domingo")]
    Domingo = 0,
    [Description("entities.diaSemana.segunda")]
    Segunda = 1,
    [Description("entities.diaSemana.terca")]
    Terca = 2,
    [Description("entities.diaSemana.quarta")]
    Quarta = 3,
    [Description("entities.diaSemana.quinta")]
    Quinta = 4,
    [Description("entities.diaSemana.sexta")]
    Sexta = 5,
    [Description("entities.diaSemana.sabado")]
    Sabado = 6
}
