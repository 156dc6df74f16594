/*
 * Gathers what is needed to execute an SP/SADT guide: the executing provider and professional,
 * convênio, beneficiary and its link, the requesting professional with CBO, and the clinical
 * header fields. The constructor creates an empty ProcedimentosPermitidos list, so callers can add
 * to it without a null check.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ExecucaoSpSadtViewModel
    {
        public ExecucaoSpSadtViewModel()
        {
            ProcedimentosPermitidos = new List<ProcedimentoPermitidoViewModel>();
        }

        public UsuarioMed ContratadoExecutante { get; set; }
        public Profissional ProfissionalExecutante { get; set; }
        public Convenio Convenio { get; set; }
        public Beneficiario Beneficiario { get; set; }
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }
        /// <summary>
        /// Empty after construction, but the public setter can still replace it with null.
        /// </summary>
        public IList<ProcedimentoPermitidoViewModel> ProcedimentosPermitidos { get; set; }
        public Profissional ProfissionalSolicitante { get; set; }
        public Cbo CboProfissionalSolicitante { get; set; }
        public TipoAtendimento TipoAtendimento { get; set; }
        public IndicacaoAcidente IndicacaoAcidente { get; set; }
        public CaraterAtendimento CaraterAtendimento { get; set; }
        public bool AtendimentoRn { get; set; }
        public string IndicacaoClinica { get; set; }
    }
}
