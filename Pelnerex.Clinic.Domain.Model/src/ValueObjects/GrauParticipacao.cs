/*
 * Enumerates participation roles numbered 0 through 13 with no gaps, each tagged with a
 * Description that holds a dotted key rather than display text.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

public enum GrauParticipacao
{
    /// <summary>
    /// Cirurgiao is 0, so a GrauParticipacao left at its default equals Cirurgiao.
    /// </summary>
    [Description("entities.grauParticipacao.cirurgiao")]
    Cirurgiao = 0,

    [Description("entities.grauParticipacao.primeiroAuxiliar")]
    PrimeiroAuxiliar = 1,

    [Description("entities.grauParticipacao.segundoAuxiliar")]
    SegundoAuxiliar = 2,

    [Description("entities.grauParticipacao.terceiroAuxiliar")]
    TerceiroAuxiliar = 3,

    [Description("entities.grauParticipacao.quartoAuxiliar")]
    QuartoAuxiliar = 4,

    [Description("entities.grauParticipacao.instrumentador")]
    Instrumentador = 5,

    [Description("entities.grauParticipacao.anestesista")]
    Anestesista = 6,

    [Description("entities.grauParticipacao.auxiliarAnestesista")]
    AuxiliarAnestesista = 7,

    [Description("entities.grauParticipacao.consultor")]
    Consultor = 8,

    [Description("entities.grauParticipacao.perfusionista")]
    Perfusionista = 9,

    [Description("entities.grauParticipacao.pediatraSalaParto")]
    PediatraSalaParto = 10,

    [Description("entities.grauParticipacao.auxiliarSadt")]
    AuxiliarSadt = 11,

    [Description("entities.grauParticipacao.clinico")]
    Clinico = 12,

    /// <summary>
    /// Intensivista (13) is the highest value, so Enum.IsDefined returns false for 14 and for any
    /// negative integer.
    /// </summary>
    [Description("entities.grauParticipacao.intensivista")]
    Intensivista = 13,
}
