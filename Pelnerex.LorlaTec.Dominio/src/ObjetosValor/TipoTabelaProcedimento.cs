using System.ComponentModel;
using System.Runtime.Serialization;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    /// <summary>
    /// Enumeração dos tipos de tabela de procedimento
    /// </summary>
    public enum TipoTabelaProcedimento
    {
        /// <summary>
        /// Procedimento
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.procedimento")]
        [Description("Procedimento")]
        Procedimento = 0,

        /// <summary>
        /// Gases medicinais
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.gasesMedicinais")]
        [Description("Gases medicinais")]
        GasesMedicinais = 1,

        /// <summary>
        /// Medicamentos
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.medicamentos")]
        [Description("Medicamentos")]
        Medicamentos = 2,

        /// <summary>
        /// Materiais
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.materiais")]
        [Description("Materiais")]
        Materiais = 3,

        /// <summary>
        /// Diárias
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.diarias")]
        [Description("Diárias")]
        Diarias = 5,

        /// <summary>
        /// Taxas e aluguéis
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.taxasAlugueis")]
        [Description("Taxas e aluguéis")]
        TaxasAlugueis = 7,

        /// <summary>
        /// OPME
        /// </summary>
        [EnumMember(Value = "main.tipoTabelaProcedimento.opme")]
        [Description("OPME")]
        Opme = 8
    }
}
