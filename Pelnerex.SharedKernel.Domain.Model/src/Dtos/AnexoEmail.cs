/*
 * An email attachment: the file's raw bytes and its name.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class AnexoEmail
    {
        public byte[] File { get; set; }
        public string FileName { get; set; }
    }
}
