/*
 * HTTP verbs, each serialized through its EnumMember string value rather than its name.
 */
using System.Runtime.Serialization;

namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoVerbo
    {
        [EnumMember(Value = "main.logHttp.tipoVerbo.get")]
        Get,
        [EnumMember(Value = "main.logHttp.tipoVerbo.post")]
        Post,
        [EnumMember(Value = "main.logHttp.tipoVerbo.put")]
        Put,
        [EnumMember(Value = "main.logHttp.tipoVerbo.patch")]
        Patch,
        [EnumMember(Value = "main.logHttp.tipoVerbo.delete")]
        Delete,
        /// <summary>
        /// Desconhecido comes last, value 5, so it never collides with a real verb.
        /// </summary>
        [EnumMember(Value = "main.logHttp.tipoVerbo.desconhecido")]
        Desconhecido
    }
}
