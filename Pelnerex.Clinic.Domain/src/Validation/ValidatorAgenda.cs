/*
 * Validates schedule entries and also adjusts them in place before they are saved.
 * DefaultValidations reloads the agenda owner, checks that the entry fits that owner's working
 * hours for its weekday, and snaps all-day entries to those hours. It then checks room conflicts,
 * time order and a one-year window, and fills in a default plan for the patient. InsertValidations
 * adds required-field and repetition-count rules, and UpdateValidations compares the entry against
 * its stored copy. Errors are collected in the ValidatorResult, not thrown, and the service
 * properties are dereferenced without checks, so they must be assigned before validation runs.
 */
using Pelnerex.Clinic.Domain.Model;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorAgenda : Validator<Agenda>
    {
        #region Services
        public ServiceAgenda Service { get; set; }
        public ServiceBeneficiario ServiceBeneficiario { get; set; }
        public ServiceUsuarioClinicAgenda ServiceUsuarioClinicAgenda { get; set; }
        public ServiceBeneficiarioConvenio ServiceBeneficiarioConvenio { get; set; }
        public ServiceAtendimento ServiceAtendimento { get; set; }
        public ServiceUnidadeAtendimento ServiceUnidadeAtendimento { get; set; }
        #endregion

        protected override async Task DefaultValidations(ValidatorResult result, Agenda entity)
        {
            await base.DefaultValidations(result, entity);

            // Only the Id from the incoming owner is kept; the owner's day schedules used below
            // come from the stored record, not from caller input.
            entity.UsuarioClinicAgenda = await ServiceUsuarioClinicAgenda.Get(entity.UsuarioClinicAgenda.Id);
            if (entity.DiaInteiro)
            {
                UsuarioClinicAgenda userAgenda = entity.UsuarioClinicAgenda;
                // Inicio's weekday picks the owner's hours for that day; if either bound is null
                // the whole day counts as blocked.
                userAgenda.ReturnMinAndMaxHourDay((DiaSemana)entity.Inicio.DayOfWeek, out TimeSpan? min, out TimeSpan? max);

                if (min == null || max == null)
                    result.AddError("validation.agenda.horarioBloqueado");
                else
                {
                    // Only the time of day changes and each value keeps its own date, e.g. hours
                    // 08:00–17:00 turn a Monday 10:30–11:00 entry into 08:00–17:00 on the same
                    // dates.
                    entity.Inicio = entity.Inicio.SetTime(min.Value.Hours, min.Value.Minutes, min.Value.Seconds);
                    entity.Fim = entity.Fim.SetTime(max.Value.Hours, max.Value.Minutes, max.Value.Seconds);
                }
            }
            else
            {
                // A day can have several windows, and the entry must fit entirely inside one of
                // them. With windows 08:00–12:00 and 14:00–18:00, an entry from 11:30 to 12:30
                // fits neither, so it is rejected. Only times of day are compared.
                var dias = entity.UsuarioClinicAgenda.Dias.Where(x => (int)x.DiaSemana == (int)entity.Inicio.DayOfWeek).ToList();
                bool result_dentro_dia = false;

                // With no windows for that weekday the flag stays false, so the entry is reported
                // as blocked.
                if (dias.Count > 0)
                {
                    for (int i = 0; i < dias.Count; i++)
                    {
                        var day = dias[i];
                        var timeStart = entity.Inicio.TimeOfDay;
                        var timeEnd = entity.Fim.TimeOfDay;

                        if (timeStart >= day.HoraInicial.TimeOfDay &&
                           timeEnd <= day.HoraFinal.TimeOfDay)
                        {
                            result_dentro_dia = true;
                            break;
                        }
                    }
                }

                if (result_dentro_dia == false)
                    result.AddError("validation.agenda.horarioBloqueado");
            }

            // The room-control switch is read from the first service unit record.
            var unidadeAtendimento = await ServiceUnidadeAtendimento.GetFirst();

            if (unidadeAtendimento.ControleSala && entity.TipoAgenda != TipoAgenda.Bloqueio)
            {
                // This is an overlap test in which touching entries do not clash: one ending at
                // 10:00 and another starting at 10:00 pass. The entry's own Id is excluded so an
                // update does not clash with its stored row. Existing entries of any type in the
                // room count as conflicts.
                var agendamento = await Service.Get(x => x.Inicio < entity.Fim && x.Fim > entity.Inicio && x.Id != entity.Id && x.Sala.Id == entity.Sala.Id);

                // Unlike the other errors, this message is built inline and shows the conflicting
                // entry's date and times in the current culture's short formats.
                if (!TypeTools.IsNullOrDefault(agendamento))
                    result.AddError($"Sala já está ocupada no seguinte horário: {agendamento.Inicio.ToString("d")} das {agendamento.Inicio.ToString("t")} às {agendamento.Fim.ToString("t")}");
            }

            // This runs after the all-day adjustment, so it checks the snapped times.
            if (entity.Inicio >= entity.Fim)
                result.AddError("validation.agenda.horarioInvalido");

            // Inicio must fall within 365 days before or after the current local time.
            if (DateTime.Now.AddDays(365) < entity.Inicio || DateTime.Now.AddDays(-365) > entity.Inicio)
                result.AddError("validation.agenda.intervaloInvalido");

            // When a patient is set without a plan, the patient's Particular plan is filled in; it
            // stays null if the patient has none.
            if (!TypeTools.IsNullOrDefault(entity.Beneficiario) && TypeTools.IsNullOrDefault(entity.Convenio))
            {
                // Plan types are compared as integers. The patient-plan link is stored alongside
                // the plan so that later update checks can compare it.
                var beneficiarioConvenio = await ServiceBeneficiarioConvenio.Get(x => x.Beneficiario.Id == entity.Beneficiario.Id && (int)x.Convenio.TipoConvenio == (int)TipoConvenio.Particular);
                entity.Convenio = beneficiarioConvenio?.Convenio;
                entity.BeneficiarioConvenio = beneficiarioConvenio;
            }
        }

        /// <summary>
        /// Block entries need a description, while every other entry type needs a patient and an
        /// exam.
        /// </summary>
        protected override async Task InsertValidations(ValidatorResult result, Agenda entity)
        {
            await base.InsertValidations(result, entity);

            if (entity.TipoAgenda == TipoAgenda.Bloqueio)
            {
                if (string.IsNullOrWhiteSpace(entity.Descricao))
                    result.AddError("validation.agenda.descricao.vazio");
            }
            else
            {
                if (entity.Beneficiario is null)
                    result.AddError("validation.agenda.beneficiario.vazio");
                if (entity.Exame is null)
                    result.AddError("validation.agenda.exame.vazio");
            }

            // Allowed counts are 1–20 daily, 1–12 weekly and 1–11 for both monthly modes. A count
            // of zero is rejected only when one of these repetition types is set.
            if (entity.TipoRepeticaoAgendamento == TipoRepeticaoAgendamento.Diariamente && (entity.QuantidadeRepeticao < 1 || entity.QuantidadeRepeticao > 20))
                result.AddError("validation.agendamento.qtdRepeticao.diaria.excedeu");

            if (entity.TipoRepeticaoAgendamento == TipoRepeticaoAgendamento.Semanalmente && (entity.QuantidadeRepeticao < 1 || entity.QuantidadeRepeticao > 12))
                result.AddError("validation.agendamento.qtdRepeticao.semanal.excedeu");

            if (entity.TipoRepeticaoAgendamento == TipoRepeticaoAgendamento.MensalmenteTrintaDias && (entity.QuantidadeRepeticao < 1 || entity.QuantidadeRepeticao > 11))
                result.AddError("validation.agendamento.qtdRepeticao.mensalTrintaDias.excedeu");

            if (entity.TipoRepeticaoAgendamento == TipoRepeticaoAgendamento.MensalmenteMesmoDia && (entity.QuantidadeRepeticao < 1 || entity.QuantidadeRepeticao > 11))
                result.AddError("validation.agendamento.qtdRepeticao.mensalMesmoDia.excedeu");
        }

        protected override async Task UpdateValidations(ValidatorResult result, Agenda entity)
        {
            await base.UpdateValidations(result, entity);

            // The stored version is the reference for the billed and finalized checks below.
            var agendamento = await Service.Get(entity.Id);
            if (!TypeTools.IsNullOrDefault(entity.AtendimentoId))
            {
                var atendimento = await ServiceAtendimento.Get(x => x.Id == entity.AtendimentoId);
                if (!TypeTools.IsNullOrDefault(atendimento))
                {
                    // Once the linked attendance is billed, the exam, plan, patient-plan link and
                    // start time are frozen. Fields such as Fim or Sala can still change.
                    if(atendimento.IsFaturado())
                    {
                        if (agendamento.Exame.Id != entity.Exame.Id ||
                           agendamento.Convenio?.Id != entity.Convenio?.Id ||
                           agendamento.BeneficiarioConvenio?.Id != entity.BeneficiarioConvenio?.Id ||
                           agendamento.Inicio != entity.Inicio)
                            result.AddError("validation.agenda.editar.faturado");
                    }
                }
            }
            // A finalized appointment rejects any update, whatever the billing check found.
            if (agendamento.StatusAgendamento == StatusAgendamento.Finalizado)
                result.AddError("validation.agenda.editar.finalizado");
        }
    }
}
