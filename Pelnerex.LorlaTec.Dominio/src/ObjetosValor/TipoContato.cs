/*
 * Types a contact entry as e-mail or one of three phone kinds, numbered 1 to 4, each with a label
 * and an EnumMember key. The label E-mail has a hyphen while the key ends in email, and with no
 * zero member default(TipoContato) is unnamed.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoContato
    {
        [System.ComponentModel.Description("E-mail")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoContato.email")]
        Email = 1,

        [System.ComponentModel.Description("Telefone Celular")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoContato.telefoneCelular")]
        TelefoneCelular = 2,

        [System.ComponentModel.Description("Telefone Residencial")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoContato.telefoneResidencial")]
        TelefoneResidencial = 3,

        [System.ComponentModel.Description("Telefone Comercial")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoContato.telefoneComercial")]
        TelefoneComercial = 4,
    }
}
