/*
 * An appointment slot records who is seen, which exam and insurer apply, when it starts and ends,
 * and its status and repetition settings. An entry is built either from a booking request, where
 * the end time comes from the agenda's interval, or by copying another entry, where the source Id
 * goes into AgendaOrigemId. SetInicioAndFimByTipoRepeticao moves both times forward by one
 * repetition step. The Atendimento constructor later reads Beneficiario, Convenio, Exame, Inicio
 * and AgendaProfissional from an entry.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Agenda : EntityBase, IAggregateRoot
    {
        private long? _teleconsultaId;
        public Agenda()
        {

        }
        /// <summary>
        /// solicitacaoAgendamento, its UsuarioClinicAgenda and its Telefone must all be non-null.
        /// Fim is Inicio plus IntervaloTempo cast to whole minutes, so if the cast gives 30, a
        /// 09:00 request ends at 09:30.
        /// </summary>
        public Agenda(SolicitacaoAgendamento solicitacaoAgendamento)
        {
            Exame = solicitacaoAgendamento.Exame;
            Beneficiario = new Beneficiario
            {
                Nome = solicitacaoAgendamento.NomeBeneficiario,
                Email = solicitacaoAgendamento.Email,
            };
            Convenio = solicitacaoAgendamento.Convenio;
            Inicio = solicitacaoAgendamento.HorarioSolicitado;
            Fim = Inicio.AddMinutes((int)solicitacaoAgendamento.UsuarioClinicAgenda.IntervaloTempo);
            UsuarioClinicAgenda = solicitacaoAgendamento.UsuarioClinicAgenda;
            AgendaProfissional = solicitacaoAgendamento.AgendaProfissional;
            // The phone is stored as mobile only when RemoveMask leaves exactly 11 characters. Any
            // other length, including 10, goes to the residential field, so exactly one of the two
            // fields is filled.
            if (solicitacaoAgendamento.Telefone.RemoveMask().Length == 11)
            {
                Beneficiario.TelefoneCelular = solicitacaoAgendamento.Telefone;
            }
            else
            {
                Beneficiario.TelefoneResidencial = solicitacaoAgendamento.Telefone;
            }
            SolicitacaoAgendamentoId = solicitacaoAgendamento.Id;
        }

        /// <summary>
        /// Copies the scheduling data into a new entry, with AgendaOrigemId pointing back at the
        /// source's Id. AgendaProfissional, AtendimentoId, SolicitacaoAgendamentoId,
        /// QuantidadeRepeticao, TeleconsultaId and the online, return and first-booking flags are
        /// not copied and stay at their defaults.
        /// </summary>
        public Agenda(Agenda agenda)
        {
            Exame = agenda.Exame;
            Beneficiario = agenda.Beneficiario;
            Convenio = agenda.Convenio;
            BeneficiarioConvenio = agenda.BeneficiarioConvenio;
            Inicio = agenda.Inicio;
            Fim = agenda.Fim;
            Observacao = agenda.Observacao;
            UsuarioClinicAgenda = agenda.UsuarioClinicAgenda;
            StatusAgendamento = agenda.StatusAgendamento;
            TipoAgenda = agenda.TipoAgenda;
            DiaInteiro = agenda.DiaInteiro;
            Descricao = agenda.Descricao;
            AgendaOrigemId = agenda.Id;
            Sala = agenda.Sala;
            TipoRepeticaoAgendamento = agenda.TipoRepeticaoAgendamento;
        }

        [Obrigatorio]
        public TipoAgenda TipoAgenda { get; set; }

        [Obrigatorio]
        public DateTime Inicio { get; set; }

        [Obrigatorio]
        public DateTime Fim { get; set; }

        public bool DiaInteiro { get; set; }

        [TamanhoString(250)]
        public string Descricao { get; set; }
        public Beneficiario Beneficiario { get; set; }

        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }
        public long? AtendimentoId { get; set; }
        public long? SolicitacaoAgendamentoId { get; set; }
        public Exame Exame { get; set; }

        [TamanhoString(500)]
        public string Observacao { get; set; }
        public Convenio Convenio { get; set; }
        public UsuarioClinicAgenda UsuarioClinicAgenda { get; set; }
        public Sala Sala { get; set; }
        public StatusAgendamento? StatusAgendamento { get; set; }
        public bool PrimeiroAgendamento { get; set; }
        public bool Retorno { get; set; }
        public DateTime? UltimoAgendamento { get; set; }
        public long? AgendaOrigemId { get; set; }
        public TipoRepeticaoAgendamento? TipoRepeticaoAgendamento { get; set; }
        public int? QuantidadeRepeticao { get; set; }
        public AgendaProfissional AgendaProfissional { get; set; }

        [TamanhoString(100)]
        public string IdIntegracao { get; set; }
        public bool PacienteOnline { get; set; }
        /// <summary>
        /// Assigning TeleconsultaId also sets Teleconsulta to whether an id is present, so
        /// assigning null clears the flag. A later direct assignment to Teleconsulta can still make
        /// the two disagree.
        /// </summary>
        public long? TeleconsultaId
        {
            get => _teleconsultaId;
            set
            {
                _teleconsultaId = value;
                Teleconsulta = _teleconsultaId.HasValue;
            }
        }
        public bool Teleconsulta { get; set; }
        /// <summary>
        /// Each call advances Inicio and Fim by one step of the repetition type.
        /// TipoRepeticaoAgendamento must have a value, because .Value throws
        /// InvalidOperationException on null. A value with no matching case leaves both times
        /// unchanged.
        /// </summary>
        public void SetInicioAndFimByTipoRepeticao(int dayOfMonth)
        {
            switch (TipoRepeticaoAgendamento.Value)
            {
                case Domain.Model.ValueObjects.TipoRepeticaoAgendamento.Diariamente:
                    Inicio = Inicio.AddDays(1);
                    Fim = Fim.AddDays(1);
                    break;
                case Domain.Model.ValueObjects.TipoRepeticaoAgendamento.Semanalmente:
                    Inicio = Inicio.AddDays(7);
                    Fim = Fim.AddDays(7);
                    break;
                case Domain.Model.ValueObjects.TipoRepeticaoAgendamento.MensalmenteTrintaDias:
                    Inicio = Inicio.AddDays(30);
                    Fim = Fim.AddDays(30);
                    break;
                // dayOfMonth is the anchor day of the series and is passed in because the shifted
                // Inicio may already have been clamped. With an anchor of 31, a 30-day month gets
                // day 30 and the next 31-day month goes back to 31. The rebuilt values keep hour,
                // minute and second but drop milliseconds and have Kind Unspecified.
                case Domain.Model.ValueObjects.TipoRepeticaoAgendamento.MensalmenteMesmoDia:
                    var proximoInicio = Inicio.AddMonths(1);
                    Inicio = new DateTime(proximoInicio.Year, proximoInicio.Month, Math.Min(dayOfMonth, DateTime.DaysInMonth(proximoInicio.Year, proximoInicio.Month)), Inicio.Hour, Inicio.Minute, Inicio.Second);
                    var proximoFim = Fim.AddMonths(1);
                    Fim = new DateTime(proximoFim.Year, proximoFim.Month, Math.Min(dayOfMonth, DateTime.DaysInMonth(proximoFim.Year, proximoFim.Month)), Fim.Hour, Fim.Minute, Fim.Second);
                    break;
            }
        }
    }
}
