/*
 * Chooses between Apartamento at 0, the default value, and Enfermaria at 1 for a surgery stay,
 * each with a Portuguese label and an EnumMember key.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoAcomodacaoCirurgia
    {
        [System.ComponentModel.Description("Apartamento")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacaoCirurgia.apartamento")]
        Apartamento = 0,

        [System.ComponentModel.Description("Enfermaria")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoAcomodacaoCirurgia.enfermaria")]
        Enfermaria = 1
    }
}
