/*
 * Models one clinic attendance as an aggregate root whose exam and expense lines, each with a
 * Cancelado flag, drive its billing status, its active-line queries and its execution data. The
 * constructor fills the exam, expense and record-section lists so they start empty rather than
 * null, while Etiquetas is left null. AtualizaStatusAtendimentoClinica recomputes the status from
 * those lines and from Faturamento. AtualizarExamesAtendimento copies requested quantities and the
 * attendance date onto active exams and zeroes cancelled ones. Finalizado and DataFinalizacao move
 * together through SetFinalizado.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoClinica : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Backing field for Finalizado; it starts false, matching the null DataFinalizacao of a
        /// new instance, and is written only through the Finalizado setter and SetFinalizado.
        /// </summary>
        private bool _finalizado;
        public AtendimentoClinica()
        {
            Exames = new List<AtendimentoClinicaExame>();
            Despesas = new List<AtendimentoClinicaDespesa>();
            StatusAtendimentoClinica = StatusAtendimentoClinica.NaoFaturado;
            StatusGuia = new StatusGuia();
            SecoesProntuario = new List<AtendimentoSecaoProntuario>();
        }

        public void AtualizaStatusAtendimentoClinica()
        {
            // Reset first so the result depends only on the current lines and Faturamento, never
            // on the previous status.
            StatusAtendimentoClinica = StatusAtendimentoClinica.NaoFaturado;

            // All is true on an empty list, so an attendance with no exams and no expenses becomes
            // Cancelado unless billed; two cancelled exams plus one active expense stay
            // NaoFaturado.
            if (Exames.All(x => x.Cancelado))
            {
                if (Despesas.All(x => x.Cancelado))
                {
                    StatusAtendimentoClinica = StatusAtendimentoClinica.Cancelado;
                }
            }

            // Checked last so a linked Faturamento wins over Cancelado even when every line is
            // cancelled.
            if (Faturamento != null)
            {
                StatusAtendimentoClinica = StatusAtendimentoClinica.Faturado;
            }
        }

        /// <summary>
        /// ToList returns a new list, so adding or removing on the result leaves Exames unchanged,
        /// though the items are the same objects.
        /// </summary>
        public IList<AtendimentoClinicaExame> ExamesAtivos()
        {
            return Exames.Where(x => !x.Cancelado).ToList();
        }

        public IList<AtendimentoClinicaDespesa> DespesasAtivas()
        {
            return Despesas.Where(x => !x.Cancelado).ToList();
        }

        /// <summary>
        /// Cancelled exams are ignored; an empty Exames list or one whose active exams all have a
        /// DataExecucao gives false.
        /// </summary>
        public bool AnyExamesSemExecucao()
        {
            return Exames.Any(x => !x.Cancelado && !x.DataExecucao.HasValue);
        }

        public bool AnyDespesasSemExecucao()
        {
            return Despesas.Any(x => !x.Cancelado && !x.DataExecucao.HasValue);
        }

        public decimal ValorPrevisto { get; set; }

        /// <summary>
        /// Setting true stamps local DateTime.Now only when DataFinalizacao is empty, so finalizing
        /// twice keeps the first date; setting false clears it.
        /// </summary>
        private void SetFinalizado(bool value)
        {
            _finalizado = value;
            if (_finalizado)
            {
                if (!DataFinalizacao.HasValue)
                {
                    DataFinalizacao = DateTime.Now;
                }
            }
            else
            {
                DataFinalizacao = null;
            }
        }

        public void AtualizarExamesAtendimento()
        {
            foreach(var exame in Exames.Where(x=> !x.Cancelado))
            {
                // An active exam with QuantidadeSolicitada 3 ends with 3 authorized and 3
                // executed.
                exame.QuantidadeAutorizada = exame.QuantidadeSolicitada;
                exame.QuantidadeExecutada = exame.QuantidadeAutorizada;
                // The date is read through each exam's AtendimentoClinica back-reference, so that
                // reference must be set or a NullReferenceException follows.
                exame.DataExecucao = exame.AtendimentoClinica.DataAtendimento;
            }

            // Cancelled exams are reset to zero quantities and lose their execution date.
            foreach(var exame in Exames.Where(x => x.Cancelado))
            {
                exame.QuantidadeAutorizada = 0;
                exame.QuantidadeExecutada = 0;
                exame.DataExecucao = null;
            }
        }

        /// <summary>
        /// Obtem o procedimento de Consulta do primeiro exame ativo,
        /// ou null se esse exame não o possuir.
        /// Se não existirem exames ativos retorna um novo procedimento.
        /// </summary>
        /// <returns></returns>
        public Procedimento RetornaConsulta()
        {
            var procedimento = new Procedimento();

            // The return inside the loop ends it on the first active exam, so later active exams
            // are never searched even when the first lacks the code; Codigo is matched as an exact
            // string.
            foreach (var exame in Exames.Where(x => !x.Cancelado))
            {
                return (exame.Exame.Procedimentos.FirstOrDefault(x => x.Procedimento.Codigo == "10101012"))?.Procedimento;
            }

            return procedimento;
        }

        [Obrigatorio]
        [ExibirAuditoria]
        public DateTime DataAtendimento { get; set; }

        [Obrigatorio]
        public UsuarioMed ContratadoExecutante { get; set; }

        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        public Convenio Convenio { get; set; }

        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

        public Profissional ProfissionalSolicitante { get; set; }

        public Cbo CboProfissionalSolicitante { get; set; }

        [NaoSerializarOData]
        public IList<AtendimentoClinicaExame> Exames { get; set; }

        [NaoSerializarOData]
        public IList<AtendimentoClinicaDespesa> Despesas { get; set; }

        [Obrigatorio]
        public StatusAtendimentoClinica StatusAtendimentoClinica { get; set; }

        public Faturamento Faturamento { get; set; }

        [Unico(true)]
        [TamanhoString(20)]
        public string NumeroGuiaOperadora { get; set; }

        [Unico(true)]
        [TamanhoString(20)]
        public string NumeroGuiaPrestador { get; set; }

        public StatusGuia StatusGuia { get; set; }

        public DateTime? DataAutorizacao { get; set; }

        public DateTime? DataValidade { get; set; }

        [NaoSerializarOData]
        public IList<AtendimentoClinicaEtiqueta> Etiquetas { get; set; }

        public DateTime? DataFinalizacao { get; set; }

        public bool Finalizado
        {
            get { return _finalizado; }
            set
            {
                // The setter writes the field, then SetFinalizado writes it again and adjusts
                // DataFinalizacao.
                _finalizado = value;
                SetFinalizado(value);
            }
        }

        [NaoSerializarOData]
        public IList<AtendimentoSecaoProntuario> SecoesProntuario { get; set; }

        public long? AgendaId { get; set; }
        public long? OrcamentoId { get; set; }

        public TipoConsulta? TipoConsulta { get; set; }
        public bool AtendimentoRn { get; set; }

        public IndicacaoAcidente? IndicacaoAcidente { get; set; }

        public Profissional ProfissionalExecutante { get; set; }
        public Cbo CboProfissionalExecutante { get; set; }

        [Obrigatorio]
        public TipoAtendimentoConsultaClinica TipoAtendimentoConsultaClinica { get; set; }
    }
}
