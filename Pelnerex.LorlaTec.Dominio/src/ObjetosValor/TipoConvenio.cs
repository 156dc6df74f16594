/*
 * Splits agreements into Operadora at 0, the default value, and Particular at 1, each with a
 * Portuguese label and an EnumMember key.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoConvenio
    {
        [System.ComponentModel.Description("Operadora")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoConvenio.operadora")]
        Operadora = 0,

        [System.ComponentModel.Description("Particular")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoConvenio.particular")]
        Particular = 1
    }
}
