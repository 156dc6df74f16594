/*
 * Input for a face check: beneficiary, convênio and provider ids, the image as Base64 text, and a
 * beneficiary biometry record id.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class VerifyCognitiveFaceViewModel
    {
        public long BeneficiarioId { get; set; }
        public long ConvenioId { get; set; }
        public long ContratadoId { get; set; }
        public string ImageBase64 { get; set; }
        public long BeneficiarioBiometriaId { get; set; }
    }
}
