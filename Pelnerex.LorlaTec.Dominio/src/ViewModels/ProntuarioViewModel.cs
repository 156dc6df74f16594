/*
 * The full prontuário of one clinic visit: its sections, certificates, prescriptions and
 * attachments. No constructor creates these lists, so each stays null until assigned.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ProntuarioViewModel
    {
        public long AtendimentoClinicaId { get; set; }
        public List<AtendimentoSecaoProntuario> Secoes { get; set; }
        public List<AtendimentoAtestado> Atestados { get; set; }
        public List<AtendimentoPrescricao> Prescricoes { get; set; }
        public List<AnexoProntuarioViewModel> Anexos { get; set; }
    }
}
