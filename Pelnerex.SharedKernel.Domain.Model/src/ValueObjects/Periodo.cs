/*
 * Date range whose start defaults to the current local time and whose end may stay open.
 * Constructors take explicit dates or a duration added to the start.
 */
using System;

namespace Pelnerex.SharedKernel.Domain.Model.ValueObjects
{
    public class Periodo : ValueObject<Periodo>
    {
        public DateTime Inicio { get; set; }
        public DateTime? Fim { get; set; }

        public Periodo()
        {
            Inicio = DateTime.Now;
        }

        public Periodo(DateTime? inicio = null, DateTime? fim = null)
        {
            Inicio = inicio ?? DateTime.Now;
            Fim = fim;
        }
        public Periodo(TimeSpan tempo)
        {
            Inicio = DateTime.Now;
            Fim = Inicio.Add(tempo);
        }

        public Periodo(DateTime inicio, TimeSpan tempo)
        {
            Inicio = inicio;
            Fim = Inicio.Add(tempo);
        }

        public override string ToString()
        {
            string fim = null;
            if (Fim.HasValue) fim = Fim.Value.ToShortDateString();
            // An open end prints nothing after "Até:", and dates use the current culture's short
            // format.
            return $"De: {Inicio.ToShortDateString()} Até: {fim}";
        }

        public double TotalDias()
        {
            // Open periods run to now, and the result is fractional: an end two and a half days
            // after the start gives 2.5.
            return ((Fim ?? DateTime.Now) - Inicio).TotalDays;
        }
    }
}
