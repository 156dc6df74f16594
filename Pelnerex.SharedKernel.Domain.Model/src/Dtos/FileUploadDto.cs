/*
 * A file's name and its content as Base64 text.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class FileUploadDto
    {
        public string Nome { get; set; }
        public string Base64 { get; set; }
    }
}
