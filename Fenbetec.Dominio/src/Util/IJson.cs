/*
 * JSON conversion whose serialize and deserialize methods default to CamelCase naming;
 * DescobrirSerializar yields a key-value dictionary, and VincularAlteracoes takes such a
 * dictionary with an EntidadeBase.
 */
using System.Collections.Generic;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Util
{
    public interface IJson
    {
        string Serializar(object valores, TipoSerializacao tipo = TipoSerializacao.CamelCase);
        T Deserializar<T>(string estrutura, TipoSerializacao tipo = TipoSerializacao.CamelCase);
        Dictionary<string, object> DescobrirSerializar(string estrutura);
        T VincularAlteracoes<T>(Dictionary<string, object> dadosRecebidos, T entidade) where T : EntidadeBase;
    }
}
