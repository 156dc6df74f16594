/*
 * Asynchronous file storage addressed by key id and access key, repository, contract, user and key
 * name, with size queries per contract and per contract user.
 */
using System.IO;
using System.Threading.Tasks;

namespace Fenbetec.Dominio.Util
{
    public interface IFileStorage
    {
        Task CreateRepository(string keyId, string keyAccess, string repository);
        /// <summary>
        /// Default limits: 5242880 is 5 × 1024 × 1024 bytes per file, and 157286400 is 150 × 1024 ×
        /// 1024 bytes per contract.
        /// </summary>
        Task<long> UploadFile(string keyId, string keyAccess, string repository, string contract, string user, Stream stream, string keyName,
                              long maxLengthFile = 5242880, long maxLengtContract = 157286400);
        Task<byte[]> DownloadFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName);
        Task DeleteFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName);
        Task<long> GetSizeContract(string keyId, string keyAccess, string repository, string contract);
        Task<long> GetSizeContractUser(string keyId, string keyAccess, string repository, string contract, string user);
    }
}
