/*
 * View entity for one attendance row: the date, the executing contracted user, the beneficiary,
 * plan, exam and schedule, plus three contact views (email, mobile, home) of the same type.
 */
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ProducaoAtendimentoView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public DateTime DataAtendimento { get; set; }
        public UsuarioMedView ContratadoExecutante { get; set; }
        public BeneficiarioView Beneficiario { get; set; }
        public ConvenioView Convenio { get; set; }
        public ExameView Exame { get; set; }
        public AgendaView Agenda { get; set; }
        public BeneficiarioContatoView Email { get; set; }
        public BeneficiarioContatoView Celular { get; set; }
        public BeneficiarioContatoView Residencial { get; set; }
    }
}
