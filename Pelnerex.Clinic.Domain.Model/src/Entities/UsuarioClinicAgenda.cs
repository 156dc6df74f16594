/*
 * Clinic schedule aggregate: a list of time slots per weekday, linked professionals, slot interval
 * and integration fields. The computed hours read the day slots to find the schedule's overall and
 * per-weekday bounds, and IsValidDay checks whether a weekday has any slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class UsuarioClinicAgenda : EntityBase, IAggregateRoot
    {
        public bool AgendaOnline { get; set; }
        public IList<UsuarioClinicAgendaDia> Dias { get; set; } = new List<UsuarioClinicAgendaDia>();
        public IList<AgendaProfissional> Profissionais { get; set; } = new List<AgendaProfissional>();

        [Obrigatorio, TamanhoString(100)]
        public string Descricao { get; set; }

        /// <summary>
        /// Defaults to thirty-minute slots when not set.
        /// </summary>
        [Obrigatorio]
        public IntervaloTempo IntervaloTempo { get; set; } = IntervaloTempo.TrintaMin;

        public bool Desativada { get; set; }
        [TamanhoString(100)]
        public string? Sinonimo { get; set; }

        private string _idIntegracao;

        [TamanhoString(100)]
        public string IdIntegracao
        {
            get => _idIntegracao;
            // Stores the value first and then replaces it with the version from
            // RemoveQuebraDeLinhaOuEspaco, so the getter only ever returns the processed text.
            set
            {
                _idIntegracao = value;
                _idIntegracao = _idIntegracao.RemoveQuebraDeLinhaOuEspaco();
            }
        }

        /// <summary>
        /// Each new schedule starts with all seven weekdays, Sunday to Saturday, none selected.
        /// </summary>
        public List<DiasSemanaDto> DiasSemana { get; set; } = new List<DiasSemanaDto>
        {
            new DiasSemanaDto(DiaSemana.Domingo),
            new DiasSemanaDto(DiaSemana.Segunda),
            new DiasSemanaDto(DiaSemana.Terca),
            new DiasSemanaDto(DiaSemana.Quarta),
            new DiasSemanaDto(DiaSemana.Quinta),
            new DiasSemanaDto(DiaSemana.Sexta),
            new DiasSemanaDto(DiaSemana.Sabado)
        };

        /// <summary>
        /// Earliest start across all slots, compared by time of day only, returned with that slot's
        /// own date part. Slots starting 08:00 on one day and 07:30 on another give the 07:30
        /// slot's DateTime; no slots gives null.
        /// </summary>
        public DateTime? HoraInicial
        {
            get
            {
                if (Dias.Count <= 0)
                    return null;

                var dia = Dias.OrderBy(x => x.HoraInicial.TimeOfDay).First();
                return dia.HoraInicial;
            }
        }

        /// <summary>
        /// Latest end across all slots by time of day, so ends at 12:00 and 18:00 give the 18:00
        /// slot's DateTime; null when there are no slots.
        /// </summary>
        public DateTime? HoraFinal
        {
            get
            {
                if (Dias.Count <= 0)
                    return null;

                var dia = Dias.OrderBy(x => x.HoraFinal.TimeOfDay).Last();
                return dia.HoraFinal;
            }
        }

        /// <summary>
        /// Both outputs are null when the weekday has no slots. Otherwise they hold the earliest
        /// start and latest end for that day, so Monday slots 08:00–12:00 and 14:00–18:00 give
        /// 08:00 and 18:00, with the lunch gap not reflected.
        /// </summary>
        public void ReturnMinAndMaxHourDay(DiaSemana diaSemana, out TimeSpan? minHour, out TimeSpan? maxHour)
        {
            minHour = null;
            maxHour = null;

            var listDiasSemana = Dias.Where(x => x.DiaSemana == diaSemana).ToList();
            if (listDiasSemana.Count > 0)
            {
                minHour = listDiasSemana.Min(x => x.HoraInicial.TimeOfDay);
                maxHour = listDiasSemana.Max(x => x.HoraFinal.TimeOfDay);
            }
        }

        public bool IsValidDay(DiaSemana diaSemana)
        {
            return Dias.Any(x => x.DiaSemana == diaSemana);
        }
    }

    public class UsuarioClinicAgendaDia : EntityBase
    {
        public UsuarioClinicAgenda UsuarioClinicAgenda { get; set; }

        [Obrigatorio]
        public DiaSemana DiaSemana { get; set; }

        [Obrigatorio]
        public DateTime HoraInicial { get; set; }

        [Obrigatorio]
        public DateTime HoraFinal { get; set; }
        /// <summary>
        /// Set by callers and not read here.
        /// </summary>
        public int Index { get; set; }
    }
}
