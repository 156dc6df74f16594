/*
 * Lists kinds of care. Each member carries two strings: Portuguese display text in Description and
 * a dotted key in EnumMember. Code that reads Description through reflection gets the display
 * text. Serializers that honour EnumMember, such as DataContractSerializer, write and read the key
 * instead of the member name. Renaming a member therefore leaves stored keys valid, but changing a
 * key or a number breaks data already saved.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// Numbers are explicit and start at 1, so default(TipoAtendimentoTiss), which is 0, matches no
    /// member and formats as the bare number 0.
    /// </summary>
    public enum TipoAtendimentoTiss
    {
        [Description("Remoção")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.remocao")]
        Remocao = 1,

        [Description("Pequena Cirurgia")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.pequenaCirurgia")]
        PequenaCirurgia = 2,

        [Description("Terapias")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.terapias")]
        Terapias = 3,

        [Description("Consulta")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.consulta")]
        Consulta = 4,

        [Description("Exames (englobando exame radiológico)")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.exames")]
        Exames = 5,

        [Description("Atendimento Domiciliar")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.atendimentoDomiciliar")]
        AtendimentoDomiciliar = 6,

        [Description("Internação")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.internacao")]
        Internacao = 7,

        [Description("Quimioterapia")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.quimioterapia")]
        Quimioterapia = 8,

        [Description("Radioterapia")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.radioterapia")]
        Radioterapia = 9,

        [Description("Terapia Renal Substitutiva (TRS)")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.terapiaRenalSubstitutiva")]
        TerapiaRenalSubstitutiva = 10,

        [Description("Pronto Socorro")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.prontoSocorro")]
        ProntoSocorro = 11,

        /// <summary>
        /// No member has the value 12, since the numbering jumps from ProntoSocorro = 11 to 13. A
        /// stored 12 casts without error, but Enum.IsDefined rejects it.
        /// </summary>
        [Description("Pequenos atendimentos")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.pequenosAtendimentos")]
        PequenosAtendimentos = 13,

        /// <summary>
        /// Members 14 through 21 all carry the same 'Saúde Ocupacional - ' prefix in their
        /// Description, so a range check from 14 to 21 selects exactly this group.
        /// </summary>
        [Description("Saúde Ocupacional - Admissional")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.admissional")]
        Admissional = 14,

        [Description("Saúde Ocupacional - Demissional")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.demissional")]
        Demissional = 15,

        [Description("Saúde Ocupacional - Periódico")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.periodico")]
        Periodico = 16,

        [Description("Saúde Ocupacional - Retorno ao trabalho")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.retornoTrabalho")]
        RetornoTrabalho = 17,

        [Description("Saúde Ocupacional - Mudança de função")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.mudancaFuncao")]
        MudancaFuncao = 18,

        [Description("Saúde Ocupacional - Promoção a saúde")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.promocaoSaude")]
        PromocaoSaude = 19,

        [Description("Saúde Ocupacional - Beneficiário novo")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.beneficiarioNovo")]
        BeneficiarioNovo = 20,

        [Description("Saúde Ocupacional - Assistência a demitidos")]
        [EnumMember(Value = "entities.tipoAtendimentoTiss.assistenciaDemitidos")]
        AssistenciaDemitidos = 21,
    }
}
