/*
 * Carries one file URI string; no validation or defaults.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class S3FileUri
    {
        public string FileUri { get; set; }
    }
}
