/*
 * Lists accommodation types with explicit, gapped values from 2 to 59, each carrying a dotted
 * Description key under the tipoAcomodacao prefix. Each number is fixed by hand, so inserting or
 * reordering members changes no value, while editing a number changes what every integer already
 * stored under it reads back as.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects;

/// <summary>
/// No member is 0 or 1, so default(TipoAcomodacao) is undefined and
/// Enum.IsDefined(typeof(TipoAcomodacao), 0) returns false.
/// </summary>
public enum TipoAcomodacao
{
    /// <summary>
    /// QuartoPrivativoParticular (2) is the lowest value; 3 to 8 are unassigned, so a cast such as
    /// (TipoAcomodacao)5 yields an unnamed value that ToString prints as "5".
    /// </summary>
    [Description("entities.tipoAcomodacao.quartoPrivativoParticular")]
    QuartoPrivativoParticular = 2,

    /// <summary>
    /// Values from 9 up to BercarioPatologicoPrematuro at 22 follow one another with no gaps.
    /// </summary>
    [Description("entities.tipoAcomodacao.apartamentoLuxoMaternidade")]
    ApartamentoLuxoMaternidade = 9,

    [Description("entities.tipoAcomodacao.apartamentoLuxoPsiquiatria")]
    ApartamentoLuxoPsiquiatria = 10,

    [Description("entities.tipoAcomodacao.apartamentoLuxo")]
    ApartamentoLuxo = 11,

    [Description("entities.tipoAcomodacao.apartamentoSimples")]
    ApartamentoSimples = 12,

    [Description("entities.tipoAcomodacao.apartamentoStandard")]
    ApartamentoStandard = 13,

    [Description("entities.tipoAcomodacao.apartamentoSuite")]
    ApartamentoSuite = 14,

    [Description("entities.tipoAcomodacao.apartamentoAlojamentoConjunto")]
    ApartamentoAlojamentoConjunto = 15,

    [Description("entities.tipoAcomodacao.apartamentoPacienteObesidadeMorbida")]
    ApartamentoPacienteObesidadeMorbida = 16,

    [Description("entities.tipoAcomodacao.apartamentoSimplesMaternidade")]
    ApartamentoSimplesMaternidade = 17,

    [Description("entities.tipoAcomodacao.apartamentoSimplesPsiquiatria")]
    ApartamentoSimplesPsiquiatria = 18,

    [Description("entities.tipoAcomodacao.apartamentoSuiteMaternidade")]
    ApartamentoSuiteMaternidade = 19,

    [Description("entities.tipoAcomodacao.apartamentoSuitePsiquiatria")]
    ApartamentoSuitePsiquiatria = 20,

    [Description("entities.tipoAcomodacao.bercarioNormal")]
    BercarioNormal = 21,

    [Description("entities.tipoAcomodacao.bercarioPatologicoPrematuro")]
    BercarioPatologicoPrematuro = 22,

    /// <summary>
    /// 23 and 24 are skipped, so this block starts at 25.
    /// </summary>
    [Description("entities.tipoAcomodacao.enfermaria3LeitosMaternidade")]
    Enfermaria3LeitosMaternidade = 25,

    [Description("entities.tipoAcomodacao.enfermaria4OuMaisLeitosMaternidade")]
    Enfermaria4OuMaisLeitosMaternidade = 26,

    [Description("entities.tipoAcomodacao.hospitalDiaApartamento")]
    HospitalDiaApartamento = 27,

    [Description("entities.tipoAcomodacao.hospitalDiaEnfermaria")]
    HospitalDiaEnfermaria = 28,

    [Description("entities.tipoAcomodacao.hospitalDiaPsiquiatria")]
    HospitalDiaPsiquiatria = 29,

    /// <summary>
    /// Maternity and general variants are not adjacent: QuartoColetivo2LeitosMaternidade is 30
    /// while QuartoColetivo2Leitos is 41, so no fixed offset links a variant to its base type.
    /// </summary>
    [Description("entities.tipoAcomodacao.quartoColetivo2LeitosMaternidade")]
    QuartoColetivo2LeitosMaternidade = 30,

    [Description("entities.tipoAcomodacao.enfermaria3Leitos")]
    Enfermaria3Leitos = 31,

    [Description("entities.tipoAcomodacao.enfermaria4OuMaisLeitos")]
    Enfermaria4OuMaisLeitos = 32,

    [Description("entities.tipoAcomodacao.enfermariaAlojamentoConjunto")]
    EnfermariaAlojamentoConjunto = 33,

    /// <summary>
    /// 34 and 35 are unassigned, lying between EnfermariaAlojamentoConjunto (33) and this member
    /// (36).
    /// </summary>
    [Description("entities.tipoAcomodacao.quartoPrivativoParticularMaternidade")]
    QuartoPrivativoParticularMaternidade = 36,

    [Description("entities.tipoAcomodacao.quartoPrivativoParticularPsiquiatria")]
    QuartoPrivativoParticularPsiquiatria = 37,

    /// <summary>
    /// SemiUti members occupy 38 to 40 and 44 to 46, and Uti members occupy 51 to 53 and 57 to 59,
    /// so neither group forms one contiguous range.
    /// </summary>
    [Description("entities.tipoAcomodacao.semiUtiAdultoGeral")]
    SemiUtiAdultoGeral = 38,

    [Description("entities.tipoAcomodacao.semiUtiCoronariana")]
    SemiUtiCoronariana = 39,

    [Description("entities.tipoAcomodacao.semiUtiNeonatal")]
    SemiUtiNeonatal = 40,

    [Description("entities.tipoAcomodacao.quartoColetivo2Leitos")]
    QuartoColetivo2Leitos = 41,

    /// <summary>
    /// 42 is skipped between QuartoColetivo2Leitos (41) and QuartoAlojamentoConjunto (43).
    /// </summary>
    [Description("entities.tipoAcomodacao.quartoAlojamentoConjunto")]
    QuartoAlojamentoConjunto = 43,

    [Description("entities.tipoAcomodacao.semiUtiNeurologica")]
    SemiUtiNeurologica = 44,

    [Description("entities.tipoAcomodacao.semiUtiInfantilPediatrica")]
    SemiUtiInfantilPediatrica = 45,

    [Description("entities.tipoAcomodacao.semiUtiQueimados")]
    SemiUtiQueimados = 46,

    [Description("entities.tipoAcomodacao.unidadeTransplanteMedulaOssea")]
    UnidadeTransplanteMedulaOssea = 47,

    [Description("entities.tipoAcomodacao.unidadeTransplanteGeral")]
    UnidadeTransplanteGeral = 48,

    /// <summary>
    /// These follow ApartamentoStandard (13) by name but not by number, so a range test such as 9
    /// to 20 misses them even though it covers the other maternity and psychiatry apartments.
    /// </summary>
    [Description("entities.tipoAcomodacao.apartamentoStandardMaternidade")]
    ApartamentoStandardMaternidade = 49,

    [Description("entities.tipoAcomodacao.apartamentoStandardPsiquiatria")]
    ApartamentoStandardPsiquiatria = 50,

    [Description("entities.tipoAcomodacao.utiAdultoGeral")]
    UtiAdultoGeral = 51,

    [Description("entities.tipoAcomodacao.utiInfantilPediatrica")]
    UtiInfantilPediatrica = 52,

    [Description("entities.tipoAcomodacao.utiNeonatal")]
    UtiNeonatal = 53,

    /// <summary>
    /// 54 and 55 are unassigned, so UnidadeTratamentoRadioativo takes 56.
    /// </summary>
    [Description("entities.tipoAcomodacao.unidadeTratamentoRadioativo")]
    UnidadeTratamentoRadioativo = 56,

    [Description("entities.tipoAcomodacao.utiCoronariana")]
    UtiCoronariana = 57,

    [Description("entities.tipoAcomodacao.utiNeurologica")]
    UtiNeurologica = 58,

    /// <summary>
    /// UtiQueimados (59) is the highest value, and any larger integer cast to this enum is
    /// undefined.
    /// </summary>
    [Description("entities.tipoAcomodacao.utiQueimados")]
    UtiQueimados = 59,
}
