/*
 * Keeps holidays and uses them to push deadlines off weekends and holiday dates. Fixed holidays
 * are stored with year 1900 so that one record matches every year, while dated ones keep their
 * real year. Valida normalises the date before its duplicate check, and IsHoliday matches on day
 * and month and then applies the year rule.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoFeriado : ServicoCrud<Feriado>
    {
        public ServicoFeriado(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        public override bool Valida(Feriado entidade)
        {
            if (entidade.Fixo)
            {
                var data = entidade.DataFeriado;
                // Year 1900 marks a recurring date, so a fixed 25 Dec 2024 is saved as 25 Dec
                // 1900; this runs before the duplicate check, so two fixed entries for the same
                // day clash.
                entidade.DataFeriado = new DateTime(1900, data.Month, data.Day);
            }

            if (Consulta(x => x.DataFeriado == entidade.DataFeriado && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.DataFeriado).FromPascalToCamelCase(), $"Data do Feriado já cadastrada");
                return false;
            }

            if (entidade.DataFeriado < new DateTime(1900, 01, 01))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.DataFeriado).FromPascalToCamelCase(), $"Data informada é inválida");
                return false;
            }

            return true;
        }

        public DateTime CalculaPrazo(DateTime date, int horasAdicionais)
        {
            var newDate = date.AddHours(horasAdicionais);
            // Only weekends are skipped, keeping the time of day: Friday 16:00 plus 24 hours is
            // Saturday 16:00, which moves to Monday 16:00.
            switch (newDate.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    newDate = newDate.AddDays(1);
                    break;
                case DayOfWeek.Saturday:
                    newDate = newDate.AddDays(2);
                    break;
            }

            // The date advances one day at a time until IsHoliday returns false.
            while (IsHoliday(newDate))
            {
                newDate = newDate.AddDays(1);
            }

            return newDate;
        }

        public bool IsHoliday(DateTime date)
        {
            var feriados = Consulta(x => x.DataFeriado.Day == date.Day && x.DataFeriado.Month == date.Month);
            foreach (var feriado in feriados)
            {
                // Fixed entries match in any year; all others match only in their own year.
                if (feriado.Fixo || feriado.DataFeriado.Year == date.Year)
                    return true;
            }
            return false;
        }
    }
}
