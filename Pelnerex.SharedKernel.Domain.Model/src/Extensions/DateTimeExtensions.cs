using System;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class DateTimeExtensions
    {
        #region "Funções"

        /// <summary>Recupera a idade com base na data</summary>
        /// <returns>Idade formatada em dias, meses ou anos</returns>
        public static string CalculaIdade(this DateTime source)
        {
            DateTime Hoje = DateTime.Today;

            // Two years or more shows years. Exactly two months ago still shows days, because the
            // month check below is strict.
            if (source <= Hoje.AddYears(-2))
            {
                // Counts one year less when today's day of the year comes before the source's day
                // of the year.
                return string.Format("{0:0}{1}",
                    Hoje.DayOfYear >= source.DayOfYear ? Hoje.Year - source.Year : Hoje.Year - source.Year - 1, " ano(s)");
            }
            else
            {
                if (source < Hoje.AddMonths(-2))
                {
                    // Subtracts one month while the day of the month is not yet reached; 15 Jan to
                    // 10 Apr gives 3 - 1 = 2.
                    return string.Format("{0:0}{1}",
                        Hoje.Day >= source.Day ? (Hoje.Year - source.Year) * 12 + (Hoje.Month - source.Month) : (Hoje.Year - source.Year) * 12 + (Hoje.Month - source.Month) - 1, " mês(es)");
                }
                else
                {
                    return string.Format("{0:0}{1}",
                        (Hoje - source).Days, " dia(s)");
                }
            }
        }

        /// <summary>
        /// Retorna a idade com base na data de nascimento.
        /// </summary>
        /// <param name="birthday">Data de nascimento</param>
        /// <returns>Idade em anos</returns>
        public static int Age(this DateTime birthday)
        {
            DateTime Hoje = DateTime.Today;
            int idade = Hoje.Year - birthday.Year;
            // Subtracts one while this year's birthday is still ahead. A 29 Feb birthday moves to
            // 28 Feb in non-leap years.
            if (Hoje < birthday.AddYears(idade)) idade--;
            return idade;
        }

        /// <summary>
        /// Retorna a idade com base na data de nascimento.
        /// </summary>
        /// <param name="birthday">Data de nascimento</param>
        /// <returns>Idade em anos</returns>
        public static int Age(this DateTime? birthday)
        {
            // A null birth date gives age 0.
            if (birthday == null) return 0;
            return Age((DateTime)birthday);
        }

        #endregion "Funções"

        /// <summary>
        /// No end date means an open period; equal dates are valid.
        /// </summary>
        public static bool HasValidPeriod(this DateTime inicio, DateTime? fim) => fim == null || inicio <= fim;

        #region GeneralMethods

        /// <summary>
        /// Retorna uma data com a meia noite (00:00:00) do dia informado.
        /// </summary>
        public static DateTime StartOfDay(this DateTime date)
        {
            // The Kind of the result is always Unspecified; the source Kind is dropped.
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0); // Meia-noite
        }

        /// <summary>
        /// Retorna o primeiro dia do mês informado.
        /// </summary>
        public static DateTime StartOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        /// <summary>
        /// Retorna o último instante do último dia do mês informado.
        /// </summary>
        public static DateTime EndOfMonth(this DateTime date)
        {
            // One millisecond before the next month starts; March gives 31 Mar 23:59:59.999.
            return date.StartOfMonth().AddMonths(1).AddMilliseconds(-1);
        }

        /// <summary>
        /// Retorna uma data com o último instante (23:59:59.999) do dia informado.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999);
        }

        /// <summary>
        /// Define o horário da data informada
        /// </summary>
        /// <param name="source">Data</param>
        /// <param name="hour">Hora (0-23)</param>
        /// <param name="min">Minuto (0-59)</param>
        /// <param name="sec">Segundo (0-59)</param>
        /// <returns>DateTime</returns>
        public static DateTime SetTime(this DateTime source, int hour, int min, int sec)
        {
            // Milliseconds are dropped. Values out of range throw ArgumentOutOfRangeException.
            return new DateTime(source.Year, source.Month, source.Day, hour, min, sec);
        }

        /// <summary>
        /// Retorna a DateTime sem o componente horário
        /// </summary>
        /// <param name="source">Data</param>
        public static DateTime ClearTime(this DateTime source)
        {
            return source.SetTime(0, 0, 0);
        }

        /// <summary>
        /// Verificar se a data é maior ou igual a data início e menor ou igual a data fim
        /// </summary>
        /// <param name="input">Data a ser comparada</param>
        /// <param name="dataInicio">Data Início</param>
        /// <param name="dataFim">Data Fim</param>
        public static bool Between(this DateTime input, DateTime dataInicio, DateTime dataFim)
        {
            // Both ends are inclusive; a start after the end never matches.
            return (input >= dataInicio && input <= dataFim);
        }

        /// <summary>
        /// Verifica se a data informada é o primeiro dia do mês.
        /// </summary>
        public static bool IsFirtsDayOfMonth(this DateTime date)
        {
            return date.Day == 1;
        }

        /// <summary>
        /// Verifica se a data informada é o último dia do mês.
        /// </summary>
        public static bool IsLastDayOfMonth(this DateTime date)
        {
            int lastDayOfMonth = DateTime.DaysInMonth(date.Year, date.Month);
            return date.Day == lastDayOfMonth;
        }

        /// <summary>
        /// Converte a data e hora para o formato ISO 8601.
        /// </summary>
        public static string ToISOFormat(this DateTime date)
        {
            // zzz writes the local offset for Local and Unspecified kinds, and +00:00 for Utc.
            return string.Format("{0:yyyy-MM-ddTHH:mm:sszzz}", date);
        }


        #endregion GeneralMethods
    }
}
