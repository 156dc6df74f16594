/*
 * Carries one file attached to a medical-record answer, tied to an appointment and a section
 * question, with an optional text response.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class AnexoProntuarioDto
    {
        public long AtendimentoId { get; set; }
        public long AtendimentoSecaoPerguntaId { get; set; }
        public string Resposta { get; set; }
        public FileUploadDto Arquivo { get; set; }
    }
}
