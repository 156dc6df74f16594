/*
 * Enumerates accommodation kinds, 45 members numbered from 2 to 59 with gaps, each carrying a
 * Portuguese label through Description and an EnumMember key made of main.tipoAcomodacao. and the
 * member name with its first letter lowercased. Members are declared in ascending numeric order,
 * so Enum.GetValues returns them as written. Maternity and psychiatry variants and the UTI and
 * Semi UTI families have their own numbers with no fixed offset from the base kind, so code that
 * needs the base kind must map each member by name. No member is 0, so default(TipoAcomodacao) is
 * an unnamed value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoAcomodacao
    {
        /// <summary>
        /// QuartoPrivativoParticular is the lowest value at 2, and its maternity and psychiatry
        /// forms sit at 36 and 37; numbers 1 and 3 to 8 have no member, so casting them gives
        /// values Enum.IsDefined rejects.
        /// </summary>
        [System.ComponentModel.Description("Quarto Privativo / Particular")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.quartoPrivativoParticular")]
        QuartoPrivativoParticular = 2,

        /// <summary>
        /// The luxury family runs 9 for maternity, 10 for psychiatry and 11 for the base kind, so
        /// here the variants come before the base, while for Simples (12, 17, 18) and Suite (14,
        /// 19, 20) they come after it.
        /// </summary>
        [System.ComponentModel.Description("Apartamento de Luxo da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoLuxoMaternidade")]
        ApartamentoLuxoMaternidade = 9,

        [System.ComponentModel.Description("Apartamento de Luxo de Psiquiatria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoLuxoPsiquiatria")]
        ApartamentoLuxoPsiquiatria = 10,

        [System.ComponentModel.Description("Apartamento de Luxo")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoLuxo")]
        ApartamentoLuxo = 11,

        /// <summary>
        /// Simples, Standard and Suite fill 12 to 14, but the maternity and psychiatry forms of
        /// Standard lie far off at 49 and 50.
        /// </summary>
        [System.ComponentModel.Description("Apartamento Simples")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoSimples")]
        ApartamentoSimples = 12,

        [System.ComponentModel.Description("Apartamento Standard")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoStandard")]
        ApartamentoStandard = 13,

        [System.ComponentModel.Description("Apartamento Suíte")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoSuite")]
        ApartamentoSuite = 14,

        /// <summary>
        /// Alojamento Conjunto appears three times, as apartment 15, ward 33 and room 43, each a
        /// separate member with its own key.
        /// </summary>
        [System.ComponentModel.Description("Apartamento com Alojamento Conjunto")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoAlojamentoConjunto")]
        ApartamentoAlojamentoConjunto = 15,

        [System.ComponentModel.Description("Apartamento para Paciente com Obesidade Mórbida")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoPacienteObesidadeMorbida")]
        ApartamentoPacienteObesidadeMorbida = 16,

        [System.ComponentModel.Description("Apartamento Simples da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoSimplesMaternidade")]
        ApartamentoSimplesMaternidade = 17,

        [System.ComponentModel.Description("Apartamento Simples de Psiquiatria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoSimplesPsiquiatria")]
        ApartamentoSimplesPsiquiatria = 18,

        [System.ComponentModel.Description("Apartamento Suíte da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoSuiteMaternidade")]
        ApartamentoSuiteMaternidade = 19,

        [System.ComponentModel.Description("Apartamento Suíte de Psiquiatria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoSuitePsiquiatria")]
        ApartamentoSuitePsiquiatria = 20,

        /// <summary>
        /// The nursery kinds at 21 and 22 are followed by a gap; 23 and 24 have no member.
        /// </summary>
        [System.ComponentModel.Description("Berçário Normal")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.bercarioNormal")]
        BercarioNormal = 21,

        [System.ComponentModel.Description("Berçário Patológico / Prematuro")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.bercarioPatologicoPrematuro")]
        BercarioPatologicoPrematuro = 22,

        /// <summary>
        /// The maternity wards at 25 and 26 pair with Enfermaria3Leitos 31 and
        /// Enfermaria4OuMaisLeitos 32, an offset of six, but QuartoColetivo2LeitosMaternidade 30
        /// pairs with QuartoColetivo2Leitos 41, an offset of eleven, so no single offset converts
        /// maternity kinds.
        /// </summary>
        [System.ComponentModel.Description("Enfermaria de 3 Leitos da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.enfermaria3LeitosMaternidade")]
        Enfermaria3LeitosMaternidade = 25,

        [System.ComponentModel.Description("Enfermaria de 4 ou mais Leitos da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.enfermaria4OuMaisLeitosMaternidade")]
        Enfermaria4OuMaisLeitosMaternidade = 26,

        /// <summary>
        /// The three Hospital Dia kinds are contiguous at 27 to 29, so a range test from 27 to 29
        /// picks exactly them.
        /// </summary>
        [System.ComponentModel.Description("Hospital Dia Apartamento")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.hospitalDiaApartamento")]
        HospitalDiaApartamento = 27,

        [System.ComponentModel.Description("Hospital Dia Enfermaria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.hospitalDiaEnfermaria")]
        HospitalDiaEnfermaria = 28,

        [System.ComponentModel.Description("Hospital Dia Psiquiatria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.hospitalDiaPsiquiatria")]
        HospitalDiaPsiquiatria = 29,

        [System.ComponentModel.Description("Quarto Coletivo de 2 Leitos da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.quartoColetivo2LeitosMaternidade")]
        QuartoColetivo2LeitosMaternidade = 30,

        [System.ComponentModel.Description("Enfermaria de 3 Leitos")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.enfermaria3Leitos")]
        Enfermaria3Leitos = 31,

        [System.ComponentModel.Description("Enfermaria de 4 ou mais Leitos")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.enfermaria4OuMaisLeitos")]
        Enfermaria4OuMaisLeitos = 32,

        [System.ComponentModel.Description("Enfermaria com Alojamento Conjunto")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.enfermariaAlojamentoConjunto")]
        EnfermariaAlojamentoConjunto = 33,

        /// <summary>
        /// After EnfermariaAlojamentoConjunto at 33, numbers 34 and 35 are unused.
        /// </summary>
        [System.ComponentModel.Description("Quarto Privativo / Particular da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.quartoPrivativoParticularMaternidade")]
        QuartoPrivativoParticularMaternidade = 36,

        [System.ComponentModel.Description("Quarto Privativo / Particular de Psiquiatria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.quartoPrivativoParticularPsiquiatria")]
        QuartoPrivativoParticularPsiquiatria = 37,

        /// <summary>
        /// Semi UTI members are 38, 39, 40, 44, 45 and 46; a range test from 38 to 46 would also
        /// take QuartoColetivo2Leitos at 41 and QuartoAlojamentoConjunto at 43, and 42 has no
        /// member.
        /// </summary>
        [System.ComponentModel.Description("Semi UTI Adulto Geral")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.semiUtiAdultoGeral")]
        SemiUtiAdultoGeral = 38,

        [System.ComponentModel.Description("Semi UTI Coronariana")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.semiUtiCoronariana")]
        SemiUtiCoronariana = 39,

        [System.ComponentModel.Description("Semi UTI Neonatal")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.semiUtiNeonatal")]
        SemiUtiNeonatal = 40,

        [System.ComponentModel.Description("Quarto Coletivo de 2 Leitos")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.quartoColetivo2Leitos")]
        QuartoColetivo2Leitos = 41,

        [System.ComponentModel.Description("Quarto com Alojamento Conjunto")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.quartoAlojamentoConjunto")]
        QuartoAlojamentoConjunto = 43,

        [System.ComponentModel.Description("Semi UTI Neurológica")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.semiUtiNeurologica")]
        SemiUtiNeurologica = 44,

        [System.ComponentModel.Description("Semi UTI Infantil / Pediátrica")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.semiUtiInfantilPediatrica")]
        SemiUtiInfantilPediatrica = 45,

        [System.ComponentModel.Description("Semi UTI Queimados")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.semiUtiQueimados")]
        SemiUtiQueimados = 46,

        /// <summary>
        /// The two transplant units sit together at 47 and 48.
        /// </summary>
        [System.ComponentModel.Description("Unidade de Transplante De Medula Óssea")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.unidadeTransplanteMedulaOssea")]
        UnidadeTransplanteMedulaOssea = 47,

        [System.ComponentModel.Description("Unidade de Transplante em Geral")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.unidadeTransplanteGeral")]
        UnidadeTransplanteGeral = 48,

        [System.ComponentModel.Description("Apartamento Standard da Maternidade")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoStandardMaternidade")]
        ApartamentoStandardMaternidade = 49,

        [System.ComponentModel.Description("Apartamento Standard de Psiquiatria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.apartamentoStandardPsiquiatria")]
        ApartamentoStandardPsiquiatria = 50,

        /// <summary>
        /// UTI members are 51, 52, 53, 57, 58 and 59, and each differs from its Semi UTI
        /// counterpart by a different amount: adult general goes from 38 to 51, a step of 13, while
        /// pediatric goes from 45 to 52, a step of 7; UnidadeTratamentoRadioativo at 56 also lies
        /// inside that span.
        /// </summary>
        [System.ComponentModel.Description("UTI Adulto Geral")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.utiAdultoGeral")]
        UtiAdultoGeral = 51,

        [System.ComponentModel.Description("UTI Infantil / Pediátrica")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.utiInfantilPediatrica")]
        UtiInfantilPediatrica = 52,

        [System.ComponentModel.Description("UTI Neonatal")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.utiNeonatal")]
        UtiNeonatal = 53,

        /// <summary>
        /// UnidadeTratamentoRadioativo follows a gap, as 54 and 55 have no member.
        /// </summary>
        [System.ComponentModel.Description("Unidade para Tratamento Radioativo")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.unidadeTratamentoRadioativo")]
        UnidadeTratamentoRadioativo = 56,

        [System.ComponentModel.Description("UTI Coronariana")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.utiCoronariana")]
        UtiCoronariana = 57,

        [System.ComponentModel.Description("UTI Neurológica")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.utiNeurologica")]
        UtiNeurologica = 58,

        /// <summary>
        /// UtiQueimados at 59 is the highest value; any larger number cast to this type is unnamed.
        /// </summary>
        [System.ComponentModel.Description("UTI Queimados")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacao.utiQueimados")]
        UtiQueimados = 59
    }
}
