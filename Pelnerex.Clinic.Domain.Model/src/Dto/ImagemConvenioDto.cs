/*
 * Pairs an insurer id with raw image bytes.
 */
namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class ImagemConvenioDto
    {
        public long ConvenioId { get; set; }
        public byte[] Imagem { get; set; }
    }
}
