/*
 * Links an uploaded file to a required beneficiary: Arquivo is a required string of up to 255
 * characters, and File carries the upload data as a FileUploadDto.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class BeneficiarioAnexo : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        [Obrigatorio]
        [TamanhoString(255)]
        public string Arquivo { get; set; }
        public FileUploadDto File { get; set; }

        public BeneficiarioAnexo() { }
    }
}
