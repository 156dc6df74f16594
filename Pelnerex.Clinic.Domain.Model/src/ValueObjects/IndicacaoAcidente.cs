/*
 * Classifies accident involvement, giving each member Portuguese Description text and a dotted
 * EnumMember key.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum IndicacaoAcidente
    {
        /// <summary>
        /// NaoAcidente is declared first but holds 9, while Trabalho holds 0, so
        /// default(IndicacaoAcidente) is Trabalho, and Enum.GetValues lists NaoAcidente last.
        /// </summary>
        [Description("Não Acidente")]
        [EnumMember(Value = "entities.indicacaoAcidente.naoAcidente")]
        NaoAcidente = 9,

        [Description("Trabalho")]
        [EnumMember(Value = "entities.indicacaoAcidente.trabalho")]
        Trabalho = 0,

        [Description("Trânsito")]
        [EnumMember(Value = "entities.indicacaoAcidente.transito")]
        Transito = 1,

        [Description("Outros")]
        [EnumMember(Value = "entities.indicacaoAcidente.outros")]
        Outros = 2,
    }
}
