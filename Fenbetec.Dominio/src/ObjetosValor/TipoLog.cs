/*
 * Three audit kinds, Inclusao, Alteracao and Exclusao, each serialized through its EnumMember
 * string value.
 */
using System.Runtime.Serialization;

namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoLog
    {
        [EnumMember(Value = "main.auditoria.inclusao")]
        Inclusao,
        [EnumMember(Value = "main.auditoria.alteracao")]
        Alteracao,
        [EnumMember(Value = "main.auditoria.exclusao")]
        Exclusao
    }
}
