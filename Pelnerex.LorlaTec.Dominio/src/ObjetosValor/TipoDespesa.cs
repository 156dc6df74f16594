using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de despesa
    /// </summary>
    public enum TipoDespesa
    {
        /// <summary>
        /// Nenhum
        /// </summary>
        [EnumMember(Value = "")]
        [Description("")]
        Nenhum = 0,

        /// <summary>
        /// Gases medicinais
        /// </summary>
        [EnumMember(Value = "main.tipoDespesa.gasesMedicinais")]
        [Description("Gases medicinais")]
        GasesMedicinais = 1,

        /// <summary>
        /// Medicamentos
        /// </summary>
        [EnumMember(Value = "main.tipoDespesa.medicamentos")]
        [Description("Medicamentos")]
        Medicamentos = 2,

        /// <summary>
        /// Materiais
        /// </summary>
        [EnumMember(Value = "main.tipoDespesa.materiais")]
        [Description("Materiais")]
        Materiais = 3,

        /// <summary>
        /// Diárias
        /// </summary>
        [EnumMember(Value = "main.tipoDespesa.diarias")]
        [Description("Diárias")]
        Diarias = 5,

        /// <summary>
        /// Taxas e aluguéis
        /// </summary>
        [EnumMember(Value = "main.tipoDespesa.taxasAlugueis")]
        [Description("Taxas e aluguéis")]
        TaxasAlugueis = 7,

        /// <summary>
        /// OPME
        /// </summary>
        [EnumMember(Value = "main.tipoDespesa.opme")]
        [Description("OPME")]
        Opme = 8
    }
}
