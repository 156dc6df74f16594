/*
 * Describes a time window plus the weekdays it applies to, for a form that ticks days on or off.
 */
using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Dtos
{
    public class PeriodoDto
    {
        public DateTime HoraInicial { get; set; }
        public DateTime HoraFinal { get; set; }
        /// <summary>
        /// Each new instance gets its own list of seven entries, Sunday through Saturday, each
        /// carrying its short-name translation key and starting unselected, so a view can show the
        /// full week without building it.
        /// </summary>
        public List<DiaSemanaDto> Dias { get; set; } = new List<DiaSemanaDto>
        {
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.domingoCurto",
                DiaSemana = DiaSemana.Domingo
            },
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.segundaCurto",
                DiaSemana = DiaSemana.Segunda
            },
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.tercaCurto",
                DiaSemana = DiaSemana.Terca
            },
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.quartaCurto",
                DiaSemana = DiaSemana.Quarta
            },
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.quintaCurto",
                DiaSemana = DiaSemana.Quinta
            },
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.sextaCurto",
                DiaSemana = DiaSemana.Sexta
            },
            new DiaSemanaDto
            {
                Translate = "entities.diaSemana.sabadoCurto",
                DiaSemana = DiaSemana.Sabado
            }
        };

    }

    /// <summary>
    /// Unlike DiasSemanaDto, Translate here is a plain stored string set by whoever builds the
    /// entry, not derived from the day.
    /// </summary>
    public class DiaSemanaDto
    {
        public string Translate { get; set; }
        public bool IsSelected { get; set; }
        public DiaSemana DiaSemana { get; set; }
    }
}
