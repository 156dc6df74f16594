/*
 * Lists the roles a professional can hold in a procedure as an int-backed enum. Each member pairs
 * a Description attribute, which holds Portuguese display text with accents, with an EnumMember
 * key built from main.grauParticipacao plus the member name in camel case. Serializers that honor
 * EnumMember write that key in place of the member name, so renaming a member leaves its written
 * form unchanged, while editing a key changes what is written out.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Roles of a professional in a procedure. No member has an explicit value, so each gets its
    /// position, Cirurgiao 0 through NaoIndicado 14; inserting or reordering members changes every
    /// stored number after that point.
    /// </summary>
    public enum GrauParticipacao
    {
        /// <summary>
        /// Cirurgiao sits at 0, which is also the value a field of this type holds before anything
        /// is assigned, so an unset role reads as surgeon.
        /// </summary>
        [Description("Cirurgião")]
        [EnumMember(Value = "main.grauParticipacao.cirurgiao")]
        Cirurgiao,

        [Description("Primeiro Auxiliar")]
        [EnumMember(Value = "main.grauParticipacao.primeiroAuxiliar")]
        PrimeiroAuxiliar,

        [Description("Segundo Auxiliar")]
        [EnumMember(Value = "main.grauParticipacao.segundoAuxiliar")]
        SegundoAuxiliar,

        [Description("Terceiro Auxiliar")]
        [EnumMember(Value = "main.grauParticipacao.terceiroAuxiliar")]
        TerceiroAuxiliar,

        [Description("Quarto Auxiliar")]
        [EnumMember(Value = "main.grauParticipacao.quartoAuxiliar")]
        QuartoAuxiliar,

        [Description("Instrumentador")]
        [EnumMember(Value = "main.grauParticipacao.instrumentador")]
        Instrumentador,

        [Description("Anestesista")]
        [EnumMember(Value = "main.grauParticipacao.anestesista")]
        Anestesista,

        [Description("Auxiliar de Anestesista")]
        [EnumMember(Value = "main.grauParticipacao.auxiliarAnestesista")]
        AuxiliarAnestesista,

        [Description("Consultor")]
        [EnumMember(Value = "main.grauParticipacao.consultor")]
        Consultor,

        [Description("Perfusionista")]
        [EnumMember(Value = "main.grauParticipacao.perfusionista")]
        Perfusionista,

        [Description("Pediatra na sala de parto")]
        [EnumMember(Value = "main.grauParticipacao.pediatraSalaParto")]
        PediatraSalaParto,

        [Description("Auxiliar SADT")]
        [EnumMember(Value = "main.grauParticipacao.auxiliarSadt")]
        AuxiliarSadt,

        [Description("Clínico")]
        [EnumMember(Value = "main.grauParticipacao.clinico")]
        Clinico,

        [Description("Intensivista")]
        [EnumMember(Value = "main.grauParticipacao.intensivista")]
        Intensivista,

        /// <summary>
        /// A role added after NaoIndicado takes 15 and up, and the stored numbers of the existing
        /// roles stay as they are.
        /// </summary>
        [Description("Não indicado")]
        [EnumMember(Value = "main.grauParticipacao.naoIndicado")]
        NaoIndicado
    }
}
