/*
 * Enumerates types of care, each with a Portuguese label and an EnumMember key built from
 * main.tipoAtendimento. and the member name with its first letter lowercased. Twelve of the 21
 * members also carry Fenbetec.Dominio.Attributes.EnumValueDisabled, a marker whose effect lies in
 * the code that reads it; it leaves the number untouched, so tagged values still cast, compare and
 * serialize like the rest. Numbers run from 1 to 23, with 12 and 22 unused and no zero member, so
 * default(TipoAtendimento) is an unnamed value.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoAtendimento
    {
        /// <summary>
        /// Remocao through Consulta take 1 to 4 and carry no disabled marker.
        /// </summary>
        [System.ComponentModel.Description("Remoção")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.remocao")]
        Remocao = 1,

        [System.ComponentModel.Description("Pequena Cirurgia")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.pequenaCirurgia")]
        PequenaCirurgia = 2,

        [System.ComponentModel.Description("Terapias")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.terapias")]
        Terapias = 3,

        [System.ComponentModel.Description("Consulta")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.consulta")]
        Consulta = 4,

        /// <summary>
        /// Exames at 5 is tagged disabled, while Exame at 23 is a separate untagged member with the
        /// singular label; their numbers and serialized keys differ, so one cannot stand in for the
        /// other.
        /// </summary>
        [System.ComponentModel.Description("Exames (englobando exame radiológico)")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.exames")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        Exames = 5,

        /// <summary>
        /// AtendimentoDomiciliar and Internacao at 6 and 7 are tagged as well, so 5 to 7 form a
        /// tagged run.
        /// </summary>
        [System.ComponentModel.Description("Atendimento Domiciliar")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.atendimentoDomiciliar")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        AtendimentoDomiciliar = 6,

        [System.ComponentModel.Description("Internação")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.internacao")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        Internacao = 7,

        /// <summary>
        /// Quimioterapia, Radioterapia and TerapiaRenalSubstitutiva take 8 to 10 without the
        /// marker.
        /// </summary>
        [System.ComponentModel.Description("Quimioterapia")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.quimioterapia")]
        Quimioterapia = 8,

        [System.ComponentModel.Description("Radioterapia")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.radioterapia")]
        Radioterapia = 9,

        [System.ComponentModel.Description("Terapia Renal Substitutiva (TRS)")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.terapiaRenalSubstitutiva")]
        TerapiaRenalSubstitutiva = 10,

        /// <summary>
        /// ProntoSocorro is 11 and tagged; no member is 12, so numbering resumes at 13 with the
        /// untagged PequenosAtendimentos.
        /// </summary>
        [System.ComponentModel.Description("Pronto Socorro")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.prontoSocorro")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        ProntoSocorro = 11,

        [System.ComponentModel.Description("Pequenos atendimentos")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.pequenosAtendimentos")]
        PequenosAtendimentos = 13,

        #region SAÚDE OCUPACIONAL

        /// <summary>
        /// Every member of this region, 14 through 21, is tagged disabled; the region directive
        /// only groups lines and has no effect on compilation. The labels all start with Saúde
        /// Ocupacional, while the keys leave that prefix out.
        /// </summary>
        [System.ComponentModel.Description("Saúde Ocupacional - Admissional")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.admissional")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        Admissional = 14,

        [System.ComponentModel.Description("Saúde Ocupacional - Demissional")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.demissional")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        Demissional = 15,

        [System.ComponentModel.Description("Saúde Ocupacional - Periódico")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.periodico")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        Periodico = 16,

        [System.ComponentModel.Description("Saúde Ocupacional - Retorno ao trabalho")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.retornoTrabalho")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        RetornoTrabalho = 17,

        [System.ComponentModel.Description("Saúde Ocupacional - Mudança de função")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.mudancaFuncao")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        MudancaFuncao = 18,

        [System.ComponentModel.Description("Saúde Ocupacional - Promoção a saúde")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.promocaoSaude")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        PromocaoSaude = 19,

        [System.ComponentModel.Description("Saúde Ocupacional - Beneficiário novo")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.beneficiarioNovo")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        BeneficiarioNovo = 20,

        [System.ComponentModel.Description("Saúde Ocupacional - Assistência a demitidos")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.assistenciaDemitidos")]
        [Fenbetec.Dominio.Attributes.EnumValueDisabled]
        AssistenciaDemitidos = 21,
        #endregion

        /// <summary>
        /// Exame follows the unused 22 and, at 23, is the highest value.
        /// </summary>
        [System.ComponentModel.Description("Exame")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAtendimento.exame")]
        Exame = 23

    }
}
