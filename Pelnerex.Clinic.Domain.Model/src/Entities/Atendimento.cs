/*
 * A clinic visit holds the patient, insurer, performing professional, exams, expenses, guide
 * numbers and billing links. It can be opened from an Agenda entry, which seeds one exam and sets
 * the finished state from the booking status. Two setters keep derived data in step: Finalizado
 * stamps or clears DataFinalizacao, and TipoAtendimento is recomputed from Exames.
 * AtualizarExamesAtendimento fills in quantities, ReturnValorTotal prices the exams for the
 * visit's Convenio, and IsFaturado reports whether a financial movement is linked.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Atendimento : EntityBase, IAggregateRoot
    {
        private bool _finalizado;
        private TipoAtendimento _tipoAtendimento;

        //dados do agendamento que originou o atendimento
        [Obrigatorio]
        public DateTime DataAtendimento { get; set; }
        [Obrigatorio]
        public UsuarioClinic ContratadoExecutante { get; set; }
        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }
        public Convenio Convenio { get; set; }
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }


        //dados da guia
        public Profissional ProfissionalSolicitante { get; set; }
        public Cbo CboProfissionalSolicitante { get; set; }
        public IList<AtendimentoExame> Exames { get; set; }
        public IList<AtendimentoDespesa> Despesas { get; set; }
        [Obrigatorio]
        public StatusAtendimento StatusAtendimento { get; set; }
        public long? MovimentacaoFinanceiraId { get; set; }
        [TamanhoString(20)]
        public string NumeroGuiaOperadora { get; set; }
        [TamanhoString(20)]
        public string NumeroGuiaPrestador { get; set; }
        public StatusGuia StatusGuia { get; set; }

        //dados de autorização de guia
        public DateTime? DataAutorizacao { get; set; }
        public DateTime? DataValidade { get; set; }

        //finalização do atendimento
        public DateTime? DataFinalizacao { get; set; }

        /// <summary>
        /// Assigning true stamps DataFinalizacao with the local time the first time and keeps that
        /// stamp on later true assignments. Assigning false clears it.
        /// </summary>
        public bool Finalizado
        {
            get => _finalizado;
            set
            {
                _finalizado = value;
                SetFinalizado(value);
            }
        }

        //Dados de faturamento
        public long? AgendaId { get; set; }
        public long? OrcamentoId { get; set; }
        public TipoConsulta? TipoConsulta { get; set; }
        public bool AtendimentoRn { get; set; }
        public IndicacaoAcidente? IndicacaoAcidente { get; set; }
        public long? TeleconsultaId { get; set; }
        public DateTime? InicioAtendimento { get; set; }
        public DateTime? FimAtendimento { get; set; }
        public Profissional ProfissionalExecutante { get; set; }
        public Cbo CboProfissionalExecutante { get; set; }
        public decimal ValorTotalRepasse { get; set; }
        /// <summary>
        /// The assigned value is discarded. The setter derives the type from Exames: exactly one
        /// exam marked Consulta gives Consulta, and anything else gives Atendimento. Exames must
        /// be populated first, and a null list throws.
        /// </summary>
        [Obrigatorio]
        public TipoAtendimento TipoAtendimento
        {
            get => _tipoAtendimento;
            set
            {
                _tipoAtendimento = value;
                SetTipoAtendimento();
            }
        }
        public FaturamentoLote Repasse { get; set; }


        /// <summary>
        /// Starts with empty Exames and Despesas so that the TipoAtendimento setter and the loops
        /// below can run without null checks. Status starts as NaoFaturado with a fresh StatusGuia.
        /// </summary>
        public Atendimento()
        {
            Exames = new List<AtendimentoExame>();
            Despesas = new List<AtendimentoDespesa>();
            StatusAtendimento = StatusAtendimento.NaoFaturado;
            StatusGuia = new StatusGuia();
        }
        /// <summary>
        /// agenda.AgendaProfissional must be non-null, and its Profissional fills both
        /// ContratadoExecutante and ProfissionalExecutante. Finalizado goes through its setter, so
        /// a booking already marked Finalizado gets DataFinalizacao set to the current time, not
        /// the booking time. TipoAtendimento is not assigned here.
        /// </summary>
        public Atendimento(Agenda agenda)
        {
            AgendaId = agenda.Id;
            Beneficiario = agenda.Beneficiario;
            Convenio = agenda.Convenio;
            BeneficiarioConvenio = agenda.BeneficiarioConvenio;
            ContratadoExecutante = agenda.AgendaProfissional.Profissional;
            ProfissionalExecutante = agenda.AgendaProfissional.Profissional;
            DataAtendimento = agenda.Inicio;
            Finalizado = agenda.StatusAgendamento == StatusAgendamento.Finalizado;
            Exames = new List<AtendimentoExame>()
            {
                new AtendimentoExame
                {
                    Exame = agenda.Exame
                }
            };
            StatusGuia = new StatusGuia();
            StatusAtendimento = StatusAtendimento.NaoFaturado;
            Despesas = new List<AtendimentoDespesa>();
        }

        private void SetFinalizado(bool value)
        {
            _finalizado = value;
            if (_finalizado)
            {
                if (DataFinalizacao == null)
                {
                    DataFinalizacao = DateTime.Now;
                }
            }
            else
            {
                DataFinalizacao = null;
            }
        }

        public DateTime? UltimoAtendimento{ get; set; }

        /// <summary>
        /// An empty list gives Atendimento, and Exame on the first item must be non-null.
        /// </summary>
        private void SetTipoAtendimento()
        {
            _tipoAtendimento = Exames.Count == 1
                && Exames.First().Exame.Consulta ? TipoAtendimento.Consulta : TipoAtendimento.Atendimento;
        }

        /// <summary>
        /// Adds, for every exam item including cancelled ones, the price of the procedure that
        /// matches this visit's Convenio, which must be non-null. Items with no matching procedure
        /// add nothing, and an empty list returns 0. Quantities are not multiplied in.
        /// </summary>
        public decimal ReturnValorTotal()
        {
            decimal valor = 0;
            foreach (var item in Exames)
            {
                var exameProcedimento = item.Exame.GetExameProcedimento(Convenio.Id);
                if (exameProcedimento?.Valor != null)
                {
                    valor += exameProcedimento.Valor;
                }
            }
            return valor;
        }

        /// <summary>
        /// Each active item gets authorised and executed quantities equal to the requested one, so
        /// a request of 2 becomes 2 and 2. DataExecucao is set to now only when empty, so repeated
        /// calls keep the first date. Cancelled items reset to zero with no date. Despesas are
        /// untouched.
        /// </summary>
        public void AtualizarExamesAtendimento()
        {
            foreach (var item in Exames.Where(x => !x.Cancelado))
            {
                item.QuantidadeAutorizada = item.QuantidadeSolicitada;
                item.QuantidadeExecutada = item.QuantidadeAutorizada;
                if(item.DataExecucao == null)
                {
                    item.DataExecucao = DateTime.Now;
                }
            }

            foreach (var item in Exames.Where(x => x.Cancelado))
            {
                item.QuantidadeAutorizada = 0;
                item.QuantidadeExecutada = 0;
                item.DataExecucao = null;
            }
        }

        public bool IsFinalizado()
        {
            return Finalizado;
        }

        /// <summary>
        /// Billed status depends only on a linked MovimentacaoFinanceiraId, not on
        /// StatusAtendimento.
        /// </summary>
        public bool IsFaturado()
        {
            return MovimentacaoFinanceiraId.HasValue;
        }
    }
}
