/*
 * Carries an admission request with no logic of its own. It holds the requesting Contratado with
 * its ContratadoConvenio, the professional and Cbo, Convenio, main Cid, requested daily count,
 * TipoInternacao and RegimeInternacao, the beneficiary, card data, clinical indication, requested
 * procedures, and the requested hospital with its own ContratadoConvenio.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class SolicitacaoInternacaoViewModel
    {
        public UsuarioMed Contratado { get; set; }
        public ContratadoConvenio ContratadoConvenioSolicitante { get; set; }
        public Profissional Profissional { get; set; }
        public Cbo Cbo { get; set; }
        public Convenio Convenio { get; set; }
        public Procedimento Procedimento { get; set; }
        public Cid CidPrincipal { get; set; }
        public int QuantidadeDiariaSolicitada { get; set; }
        public CaraterAtendimento CaraterAtendimento { get; set; }
        public TipoInternacao TipoInternacao { get; set; }
        public RegimeInternacao RegimeInternacao { get; set; }
        public IndicacaoAcidente IndicacaoAcidente { get; set; }
        public bool AtendimentoRn { get; set; }
        public Beneficiario Beneficiario { get; set; }
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }
        public CartaoMagneticoViewModel CartaoMagnetico { get; set; }
        public string IndicacaoClinica { get; set; }
        /// <summary>
        /// No initializer, so Procedimentos stays null until a caller assigns a list.
        /// </summary>
        public IList<ProcedimentoSolicitadoInternacao> Procedimentos { get; set; }
        public UsuarioMed HospitalSolicitado { get; set; }
        public ContratadoConvenio HospitalConvenioSolicitado { get; set; }

        /// <summary>
        /// These long ids sit beside the object properties above, but nothing in this class keeps
        /// the two in step, so each must be set on its own.
        /// </summary>
        public long AtendimentoClinicaId { get; set; }
        public long ProfissionalSolicitanteId { get; set; }
        public long CboProfissionalSolicitanteId { get; set; }
        public long CidPrincipalId { get; set; }
    }
}
