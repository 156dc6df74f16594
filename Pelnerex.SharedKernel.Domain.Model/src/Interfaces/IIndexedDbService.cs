/*
 * Defines generic async storage of T objects in named collections within named databases: create,
 * save, read and delete by string key, and read or delete a whole collection; every call takes
 * dbName and collectionName.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Model.Interfaces
{
    public interface IIndexedDbService<T>
    {
        Task Create(string dbName, string collectionName);
        Task Save(string dbName, string collectionName, T objeto);
        Task DeleteByKey(string dbName, string collectionName, string key);
        Task<T> ReadByKey(string dbName, string collectionName, string key);
        Task<List<T>> ReadAll(string dbName, string collectionName);
        Task DeleteAll(string dbName, string collectionName);
    }
}
