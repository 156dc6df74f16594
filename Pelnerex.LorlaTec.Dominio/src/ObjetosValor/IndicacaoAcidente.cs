/*
 * Accident indications with explicit values: Trabalho 0, Transito 1, Outros 2 and NaoAcidente 9.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum IndicacaoAcidente
    {
        /// <summary>
        /// NaoAcidente is 9, not 0, so a field left at its default reads as Trabalho, not as no
        /// accident.
        /// </summary>
        [Description("Não Acidente")]
        [EnumMember(Value = "main.indicacaoAcidente.naoAcidente")]
        NaoAcidente = 9,

        [Description("Trabalho")]
        [EnumMember(Value = "main.indicacaoAcidente.trabalho")]
        Trabalho = 0,

        [Description("Trânsito")]
        [EnumMember(Value = "main.indicacaoAcidente.transito")]
        Transito = 1,

        [Description("Outros")]
        [EnumMember(Value = "main.indicacaoAcidente.outros")]
        Outros = 2
    }
}
