/*
 * Models a request for hospital admission. It names the requesting contracted party, professional
 * and CBO, the requested hospital and the clinical data. It also keeps the list of requested
 * procedures, which is built through AddProcedimento. Fields filled on authorization are nullable
 * and stay unset until then: operator number, authorization and validity dates, authorized days
 * and accommodation.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class GuiaInternacao : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// Sets defaults so a new guide is usable before any input. Status is a fresh StatusGuia
        /// and the list is empty. Character is urgency/emergency, the regime is hospitalar, the
        /// type is clinica, and there is no accident and no newborn care. DataSugeridaInternacao is
        /// not set here, so it keeps DateTime's default value.
        /// </summary>
        public GuiaInternacao()
        {
            this.AtendimentoRn = false;
            this.DataSolicitacao = DateTime.Now;
            // Copies the request instant, so both dates start equal, for example both at the
            // moment the constructor ran.
            this.DataProvavelAdmissao = this.DataSolicitacao;
            this.IndicacaoAcidente = IndicacaoAcidente.NaoAcidente;
            this.CaraterAtendimento = CaraterAtendimento.UrgenciaEmergencia;
            this.Procedimentos = new List<ProcedimentoSolicitadoInternacao>();
            this.StatusGuia = new StatusGuia();
            this.RegimeInternacao = RegimeInternacao.Hospitalar;
            this.TipoInternacao = TipoInternacao.Clinica;
        }

        [Obrigatorio, TamanhoString(20)]
        public string NumeroGuiaPrestador { get; set; }

        [Obrigatorio, TamanhoString(20)]
        public string SequencialTransacao { get; set; }

        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

        public bool AtendimentoRn { get; set; }

        [Obrigatorio]
        public ContratadoConvenio ContratadoConvenioSolicitante { get; set; }

        [Obrigatorio]
        public Profissional ProfissionalSolicitante { get; set; }

        [Obrigatorio]
        public Cbo CboProfissionalSolicitante { get; set; }

        [Obrigatorio]
        public DateTime DataSugeridaInternacao { get; set; }

        [Obrigatorio]
        public CaraterAtendimento CaraterAtendimento { get; set; }

        [Obrigatorio]
        public TipoInternacao TipoInternacao { get; set; }

        [Obrigatorio]
        public RegimeInternacao RegimeInternacao { get; set; }

        [Obrigatorio]
        public int QuantidadeDiariaSolicitada { get; set; }

        [Obrigatorio]
        public IndicacaoAcidente IndicacaoAcidente { get; set; }

        public Cid CidPrincipal { get; set; }

        [TamanhoString(500)]
        public string IndicacaoClinica { get; set; }

        public IList<ProcedimentoSolicitadoInternacao> Procedimentos { get; set; }

        [Obrigatorio]
        public DateTime DataSolicitacao { get; set; }

        [TamanhoString(1000)]
        public string Observacao { get; set; }

        [TamanhoString(20)]
        public string NumeroGuiaOperadora { get; set; }

        public DateTime? DataAutorizacao { get; set; }

        public DateTime? DataValidade { get; set; }

        [Obrigatorio]
        public StatusGuia StatusGuia { get; set; }

        public DateTime? DataProvavelAdmissao { get; set; }

        public int? QuantidadeDiariaAutorizada { get; set; }

        public TipoAcomodacao? TipoAcomodacaoAutorizada { get; set; }

        [Obrigatorio]
        public ContratadoConvenio HospitalConvenioSolicitado { get; set; }

        /// <summary>
        /// Appends one requested procedure and returns it, so the caller can adjust it further. The
        /// list is recreated if it was set to null. The item keeps a back-reference to this guide,
        /// starts with zero authorized quantity and a new StatusGlosa, and uses a requested
        /// quantity of 1 unless one is given. No check stops the same procedure from being added
        /// twice.
        /// </summary>
        public ProcedimentoSolicitadoInternacao AddProcedimento(Procedimento procedimento, decimal qdeSolicitada = 1, TipoDespesa? tipoDespesa = null)
        {
            if(this.Procedimentos == null) this.Procedimentos = new List<ProcedimentoSolicitadoInternacao>();

            var item = new ProcedimentoSolicitadoInternacao
            {
                GuiaInternacao = this,
                Procedimento = procedimento,
                ItemSequencialGuiaInternacao = this.Procedimentos.Count + 1,
                QuantidadeSolicitada = qdeSolicitada,
                StatusGlosa = new StatusGlosa(),
                QuantidadeAutorizada = 0,
                TipoDespesa = tipoDespesa
            };

            this.Procedimentos.Add(item);
            return item;
        }

        public Atendimento Atendimento { get; set; }
    }
}
