/*
 * Value object for a span of time with a required start and an optional end, built from two
 * explicit dates, from a duration counted from now, or from a duration counted from a given start.
 */
using System;

namespace Fenbetec.Dominio.ObjetosValor
{
    public class Periodo : ObjetoValor<Periodo>
    {
        /// <summary>
        /// Starts now and leaves Fim null, giving an open-ended period.
        /// </summary>
        public Periodo()
        {
            this.Inicio = DateTime.Now.ToLocalTime();
        }

        public Periodo(DateTime inicio, DateTime fim)
        {
            this.Inicio = inicio;
            this.Fim = fim;
        }

        public Periodo(TimeSpan tempo)
        {
            this.Inicio = DateTime.Now.ToLocalTime();
            // Fim is Inicio plus the span; for example, a span of two days started on the 10th
            // ends on the 12th.
            this.Fim = this.Inicio.Add(tempo);
        }

        public Periodo(DateTime inicio, TimeSpan tempo)
        {
            this.Inicio = inicio;
            this.Fim = this.Inicio.Add(tempo);
        }

        public DateTime Inicio { get; set; }

        public DateTime? Fim { get; set; }

        /// <summary>
        /// Without Fim the text ends right after "Até:"; both dates use the current culture's short
        /// date format.
        /// </summary>
        public override string ToString()
        {
            string dataFim = null;
            if (this.Fim.HasValue)
            {
                dataFim = this.Fim.Value.ToShortDateString();
            }

            return $"De: {this.Inicio.ToShortDateString()} Até: {dataFim}";
        }
    }
}
