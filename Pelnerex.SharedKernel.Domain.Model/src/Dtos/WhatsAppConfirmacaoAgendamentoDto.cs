/*
 * Carries the answer for one agenda entry identified by AgendaId: the ConfirmarAgendamento flag,
 * an integer cancellation reason code and two free-text fields.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class WhatsAppConfirmacaoAgendamentoDto
    {
        public long AgendaId { get; set; }
        public bool ConfirmarAgendamento { get; set; }
        public int MotivoCancelamento { get; set; }
        public string OutroMotivoCancelamento { get; set; }
        public string ObservacaoMotivoCancelamento { get; set; }
    }
}
