using System.IO;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Model.Interfaces
{
    /// <summary>
    /// Every call takes its credentials explicitly. The default limits are 5 MiB per file and
    /// 150 MiB per contract.
    /// </summary>
    public interface IFileStorage
    {
        Task<long> UploadFile(string keyId, string keyAccess, string repository, string contract, string user, Stream stream, string keyName,
                              long maxLengthFile = 5242880, long maxLengtContract = 157286400);
        Task<byte[]> DownloadFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName);
        Task DeleteFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName);
    }
}
