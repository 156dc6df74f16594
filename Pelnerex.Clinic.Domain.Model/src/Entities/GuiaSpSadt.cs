/*
 * Models an SP/SADT guide for exams and therapies tied to one Atendimento. It holds the requested
 * and the executed procedures in two separate lists, along with the beneficiary, the requester and
 * the authorization data. The constructor sets eletiva character, exams attendance type, no
 * accident, a fresh status and the current request time.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class GuiaSpSadt : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// Both procedure lists start empty, so callers can add to them without null checks.
        /// DataSolicitacao takes the moment of construction.
        /// </summary>
        public GuiaSpSadt()
        {
            this.AtendimentoRn = false;
            this.ProcedimentosSolicitados = new List<ProcedimentoSolicitado>();
            this.ProcedimentosExecutados = new List<ProcedimentoExecutado>();
            this.DataSolicitacao = DateTime.Now;
            this.StatusGuia = new StatusGuia();
            this.IndicacaoAcidente = IndicacaoAcidente.NaoAcidente;
            this.CaraterAtendimento = CaraterAtendimento.Eletiva;
            this.TipoAtendimento = TipoAtendimentoTiss.Exames;
        }

        [Obrigatorio, TamanhoString(20)]
        public string NumeroGuiaPrestador { get; set; }

        [TamanhoString(20)]
        public string NumeroGuiaPrincipal { get; set; }

        [TamanhoString(20)]
        public string NumeroGuiaOperadora
        {
            get => _numeroGuiaOperadora;
            set
            {
                // The raw value is stored first. SetNumeroGuiaOperadora then overwrites it with
                // the normalized form, so the getter only ever returns the normalized value.
                _numeroGuiaOperadora = value;
                SetNumeroGuiaOperadora(value);
            }
        }

        private string _numeroGuiaOperadora;

        public DateTime? DataValidade { get; set; }

        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

        public bool AtendimentoRn { get; set; }

        [Obrigatorio]
        public IndicacaoAcidente IndicacaoAcidente { get; set; }

        [Obrigatorio]
        public ContratadoConvenio ContratadoConvenioSolicitante { get; set; }

        [Obrigatorio]
        public ProfissionalCbo ProfissionalCboSolicitante { get; set; }

        [Obrigatorio]
        public CaraterAtendimento CaraterAtendimento { get; set; }

        [Obrigatorio]
        public DateTime DataSolicitacao { get; set; }

        [TamanhoString(500)]
        public string IndicacaoClinica { get; set; }

        [Obrigatorio]
        public TipoAtendimentoTiss TipoAtendimento { get; set; }

        public DateTime? DataAutorizacao { get; set; }

        public IList<ProcedimentoSolicitado> ProcedimentosSolicitados { get; set; }

        public IList<ProcedimentoExecutado> ProcedimentosExecutados { get; set; }

        [Obrigatorio]
        public StatusGuia StatusGuia { get; set; }

        [Obrigatorio]
        public Atendimento Atendimento { get; set; }

        /// <summary>
        /// Treats "no operator number" uniformly. Null, empty, whitespace-only text and the literal
        /// "0" are all stored as null. For example "0" and "   " both become null, while "12345" is
        /// kept unchanged.
        /// </summary>
        private void SetNumeroGuiaOperadora(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value == "0")
            {
                this._numeroGuiaOperadora = null;
                return;
            }
            this._numeroGuiaOperadora = value;
        }
    }
}
