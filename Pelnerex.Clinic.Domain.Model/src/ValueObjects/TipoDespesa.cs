/*
 * Lists expense kinds by number, each with a dotted key in Description; value 0, the default,
 * names no member.
 */
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoDespesa
    {
        [Description("entities.tipoDespesa.gasesMedicinais")]
        GasesMedicinais = 1,
        [Description("entities.tipoDespesa.medicamentos")]
        Medicamentos = 2,
        [Description("entities.tipoDespesa.materiais")]
        Materiais = 3,
        /// <summary>
        /// Numbers skip 4 and 6, so those values cast without error but are not defined members.
        /// </summary>
        [Description("entities.tipoDespesa.diarias")]
        Diarias = 5,
        [Description("entities.tipoDespesa.taxasAlugueis")]
        TaxasAlugueis = 7,
        [Description("entities.tipoDespesa.opme")]
        Opme = 8,
    }
}
