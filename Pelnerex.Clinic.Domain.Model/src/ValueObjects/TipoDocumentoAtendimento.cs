/*
 * Lists two care document kinds, each with display text and a dotted serialization key.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public enum TipoDocumentoAtendimento
    {
        /// <summary>
        /// The blank line below does not split the attributes; both apply to Prescricao.
        /// </summary>
        [Description("Prescrição")]

        [EnumMember(Value = "entities.tipoDocumentoAtendimento.prescricao")]
        Prescricao = 0,

        [Description("Carta/Declaração")]
        [EnumMember(Value = "entities.tipoDocumentoAtendimento.cartaDeclaracao")]
        CartaDeclaracao = 1,
    }
}
