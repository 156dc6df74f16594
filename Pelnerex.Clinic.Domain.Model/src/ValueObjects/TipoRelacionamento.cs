/*
 * Lists the kinds of relationship one person can have to another. Each member carries a Portuguese
 * display label in Description and a translation key in EnumMember, which serializers that honour
 * that attribute write in place of the member name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    /// <summary>
    /// No values are set, so members count up from zero in declaration order (Mae is 0, Outro is
    /// 10), and inserting a member mid-list renumbers every member after it.
    /// </summary>
    public enum TipoRelacionamento
    {
        [Description("Mãe")]
        [EnumMember(Value = "entities.tipoRelacionamento.mae")]
        Mae,

        [Description("Pai")]
        [EnumMember(Value = "entities.tipoRelacionamento.pai")]
        Pai,

        [Description("Filho(a)")]
        [EnumMember(Value = "entities.tipoRelacionamento.filho")]
        Filho,

        [Description("Marido")]
        [EnumMember(Value = "entities.tipoRelacionamento.marido")]
        Marido,

        [Description("Esposa")]
        [EnumMember(Value = "entities.tipoRelacionamento.esposa")]
        Esposa,

        [Description("Companheiro(a)")]
        [EnumMember(Value = "entities.tipoRelacionamento.companheiro")]
        Companheiro,

        [Description("Avô(ó)")]
        [EnumMember(Value = "entities.tipoRelacionamento.avo")]
        Avo,

        [Description("Irmão(ã)")]
        [EnumMember(Value = "entities.tipoRelacionamento.irmao")]
        Irmao,

        [Description("Tio(a)")]
        [EnumMember(Value = "entities.tipoRelacionamento.tio")]
        Tio,

        [Description("Primo(a)")]
        [EnumMember(Value = "entities.tipoRelacionamento.primo")]
        Primo,

        /// <summary>
        /// Catch-all for any relationship not listed above.
        /// </summary>
        [Description("Outro")]
        [EnumMember(Value = "entities.tipoRelacionamento.outro")]
        Outro,
    }
}
