/*
 * Stores files in Amazon S3 under a folder path "contract/user" (lowercased) inside a bucket, and
 * caps both the size of one file and the total size of a contract. Every public method builds a
 * new client for the SAEast1 region from the caller's key pair, so no state is kept between calls.
 * An upload checks the stream length, creates the bucket if it is absent, sums the objects already
 * stored under the contract prefix, and rejects the file if the new total would exceed the
 * contract cap. Only then does it send the data.
 */
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Amazon.S3.Util;
using Fenbetec.Dominio.Util;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Lorlatec.Aws
{
    public class ServiceS3_SAEast1 : IFileStorage
    {
        public async Task CreateRepository(string keyId, string keyAccess, string repository)
        {
            var s3Client = GetAmazonS3Client(keyId, keyAccess);

            // The bucket is created only when it does not exist yet. UseClientRegion places it in
            // the client's region.
            if (!await AmazonS3Util.DoesS3BucketExistV2Async(s3Client, repository))
            {
                var putBucketRequest = new PutBucketRequest
                {
                    BucketName = repository,
                    UseClientRegion = true
                };

                await s3Client.PutBucketAsync(putBucketRequest);
            }
        }

        public async Task<long> UploadFile(string keyId, string keyAccess, string repository, string contract, string user, Stream stream, string keyName, long maxLengthFile = 5242880, long maxLengtContract = 157286400)
        {
            // Reading Length requires a seekable stream. With the default cap of 5242880 bytes,
            // the message reports 5MB.
            if (stream.Length > maxLengthFile)
                throw new Exception(ConvertBytesToMegabytes(maxLengthFile) + "MB é tamanho máximo do arquivo");

            await CreateRepository(keyId, keyAccess, repository);

            // This total covers every user of the contract, not just the one uploading.
            var sizeDirectory = await GetSizeContract(keyId, keyAccess, repository, contract);

            var totalContract = sizeDirectory + stream.Length;

            // With the default 150 MB cap, 148 MB already stored plus a 3 MB file gives 151 MB and
            // throws. The returned total includes the new file.
            if (totalContract > maxLengtContract)
                throw new Exception(ConvertBytesToMegabytes(maxLengtContract) + "MB é tamanho máximo do contrato");

            var s3Client = GetAmazonS3Client(keyId, keyAccess);

            var completeRepository = RepositoryComplete(repository, contract, user);

            await new TransferUtility(s3Client).UploadAsync(stream, completeRepository, keyName);

            return totalContract;
        }

        public async Task<byte[]> DownloadFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName)
        {
            var s3Client = GetAmazonS3Client(keyId, keyAccess);

            var transferUtility = new TransferUtility(s3Client);

            // The whole object is buffered in memory before the bytes are returned.
            var stream = await transferUtility.OpenStreamAsync(RepositoryComplete(repository, contract, user), keyName);

            byte[] result;

            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);

                result = memory.ToArray();
            }

            stream.Close();

            return result.ToArray();
        }

        public async Task DeleteFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName)
        {
            var s3Client = GetAmazonS3Client(keyId, keyAccess);

            // The combined "repository/contract/user" string is passed where the bucket name goes,
            // and the key names the object.
            await s3Client.DeleteObjectAsync(RepositoryComplete(repository, contract, user), keyName);
        }

        /// <summary>
        /// Sums every user's files under the contract. GetSizeContractUser narrows this to one
        /// user's folder.
        /// </summary>
        public async Task<long> GetSizeContract(string keyId, string keyAccess, string repository, string contract) => await GetSizeDirectory(keyId, keyAccess, repository, GetDirectory(contract));

        public async Task<long> GetSizeContractUser(string keyId, string keyAccess, string repository, string contract, string user) => await GetSizeDirectory(keyId, keyAccess, repository, GetDirectory(contract, user));

        private static AmazonS3Client GetAmazonS3Client(string keyId, string keyAccess) => new AmazonS3Client(keyId, keyAccess, RegionEndpoint.SAEast1);

        private static string RepositoryComplete(string repository, string contract, string user) => $"{repository}/{GetDirectory(contract, user)}";

        /// <summary>
        /// For example, contract "ABC" with user "Joe" gives "abc/joe", and a null user gives
        /// "abc". The result is always lowercase, so callers' casing doesn't matter.
        /// </summary>
        private static string GetDirectory(string contract, string user = null)
        {
            var directory = contract;

            if (user != null)
                directory += $"/{user}";

            return directory.ToLower();
        }


        /// <summary>
        /// The prefix is closed with a slash, so contract "ab" counts only keys under "ab/", not
        /// "abc" or "ab2".
        /// </summary>
        private static async Task<long> GetSizeDirectory(string keyId, string keyAccess, string repository, string prefix)
        {
            var s3Client = GetAmazonS3Client(keyId, keyAccess);

            var request = new ListObjectsRequest
            {
                BucketName = repository,
                Prefix = prefix + "/"
            };

            long total = 0;

            // Listing is paged, and each pass adds the sizes of one page.
            do
            {
                var response = await s3Client.ListObjectsAsync(request);

                if (response?.S3Objects != null)
                {
                    total += response.S3Objects.Sum(s => s.Size);
                }

                if (response != null && response.IsTruncated)
                {
                    var nextMarker = response.NextMarker;

                    // When a truncated page omits NextMarker, the last key on that page is used to
                    // resume the listing.
                    if (string.IsNullOrEmpty(nextMarker) && response.S3Objects != null && response.S3Objects.Count > 0)
                        nextMarker = response.S3Objects.Last().Key;

                    request.Marker = nextMarker;
                }
                else
                {
                    // Clearing the request ends the loop when the listing is complete or the
                    // response is null.
                    request = null;
                }

            } while (request != null);

            return total;
        }

        /// <summary>
        /// The value is divided by 1024 twice, so 157286400 gives 150.
        /// </summary>
        static double ConvertBytesToMegabytes(long bytes) => (bytes / 1024f) / 1024f;

    }
}
