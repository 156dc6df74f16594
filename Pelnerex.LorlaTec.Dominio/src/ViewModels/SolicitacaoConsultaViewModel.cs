/*
 * Bundles the entities and value objects of a consultation request into one settable object with
 * no logic of its own: Contratado, Profissional, Cbo, Convenio, Procedimento, the beneficiary with
 * its BeneficiarioConvenio link, and the AtendimentoRn flag.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class SolicitacaoConsultaViewModel
    {
        public UsuarioMed Contratado { get; set; }
        public Profissional Profissional { get; set; }
        public Cbo Cbo { get; set; }
        public Convenio Convenio { get; set; }
        public Procedimento Procedimento { get; set; }
        public TipoConsulta TipoConsulta { get; set; }
        public IndicacaoAcidente IndicacaoAcidente { get; set; }
        public bool AtendimentoRn { get; set; }
        public Beneficiario Beneficiario { get; set; }
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }
        public CaraterAtendimento CaraterAtendimento { get; set; }
    }
}
