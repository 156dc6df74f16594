/*
 * Lists notification channels; EnumMember makes each serialize as its number in string form.
 */
using System.Runtime.Serialization;

namespace Fenbetec.Auth.Dominio.ObjetosValor
{
    /// <summary>Enum INotificacaoTipo</summary>
    public enum INotificacaoTipo
    {
        [EnumMember(Value = "1")]
        Email = 1,
        [EnumMember(Value = "2")]
        Sms = 2
    }
}
