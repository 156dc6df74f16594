/*
 * Stores entities of type T in a named index on a given host, directly or asynchronously, and
 * queries them back with a query string.
 */
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.Log
{
    public interface ILogRepository<T> where T : IEntidade
    {
        void Indexar(string host, string indexName, T entidade);

        void IndexarAsync(string host, string indexName, T entidade);

        LogResult<T> Consultar(string host, string indexName, string queryString);
    }
}
