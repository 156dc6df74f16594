/*
 * Builds a weekly schedule with two Monday ranges and one Wednesday range. It checks which
 * weekdays are valid and the earliest start and latest end on each day. A day with no range is
 * expected to be invalid and to give null for both hours.
 */
using System;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    public class UsuarioClinicAgendaTests
    {
        // Mondays 08:00-12:00 and 14:00-18:00, Wednesdays 09:00-11:00.
        private static UsuarioClinicAgenda Agenda()
        {
            var agenda = new UsuarioClinicAgenda();
            // The afternoon range is added before the morning one, so the minimum 8 and maximum 18
            // must come from the values, not from list order.
            agenda.Dias.Add(Dia(DiaSemana.Segunda, 14, 18));
            agenda.Dias.Add(Dia(DiaSemana.Segunda, 8, 12));
            agenda.Dias.Add(Dia(DiaSemana.Quarta, 9, 11));
            return agenda;
        }

        /// <summary>
        /// The date part is a fixed filler; the expected TimeSpans compare only the hour.
        /// </summary>
        private static UsuarioClinicAgendaDia Dia(DiaSemana dia, int inicio, int fim) => new UsuarioClinicAgendaDia
        {
            DiaSemana = dia,
            HoraInicial = new DateTime(2000, 1, 1, inicio, 0, 0),
            HoraFinal = new DateTime(2000, 1, 1, fim, 0, 0)
        };

        [Theory]
        [InlineData("2026-12-14", true)]  // Monday
        [InlineData("2026-12-16", true)]  // Wednesday
        [InlineData("2026-12-15", false)] // Tuesday
        [InlineData("2026-12-13", false)] // Sunday
        public void IsValidDay_PeloDiaDaSemanaDaData(string data, bool esperado)
        {
            var date = DateTime.Parse(data);

            // Casting DayOfWeek to DiaSemana relies on both using the same numbers for each
            // weekday.
            Assert.Equal(esperado, Agenda().IsValidDay((DiaSemana)date.DayOfWeek));
        }

        [Theory]
        [InlineData(DiaSemana.Segunda, 8, 18)]
        [InlineData(DiaSemana.Quarta, 9, 11)]
        [InlineData(DiaSemana.Terca, null, null)]
        public void ReturnMinAndMaxHourDay_PrimeiroInicioEUltimoFim(DiaSemana dia, int? min, int? max)
        {
            // Tuesday has no range, so both out values are expected to be null.
            Agenda().ReturnMinAndMaxHourDay(dia, out TimeSpan? minHour, out TimeSpan? maxHour);

            Assert.Equal(min.HasValue ? TimeSpan.FromHours(min.Value) : null, minHour);
            Assert.Equal(max.HasValue ? TimeSpan.FromHours(max.Value) : null, maxHour);
        }
    }
}
