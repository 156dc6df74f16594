/*
 * Plain storage settings: an identifier, access key, repository name and two long size limits,
 * none checked here.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class FileStorageSettings
    {
        public string Id { get; set; }
        public string KeyAccess { get; set; }
        public string Repository { get; set; }
        public long MaxLengthFile { get; set; }
        public long MaxLengthContract { get; set; }
    }
}
