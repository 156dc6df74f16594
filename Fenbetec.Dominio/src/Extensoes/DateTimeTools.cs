using System;

namespace Fenbetec.Dominio.Extensoes
{
    public static class DateTimeTools
    {
        /// <summary>
        /// Midnight (00:00:00) of the day.
        /// </summary>
        public static DateTime StartOfDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0);
        }

        /// <summary>
        /// The last instant (23:59:59.999) of the day.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999);
        }

        /// <summary>
        /// The date without its time.
        /// </summary>
        public static DateTime ClearTime(this DateTime source)
        {
            return new DateTime(source.Year, source.Month, source.Day);
        }

        /// <summary>
        /// True when input lies between the two dates, both ends included.
        /// </summary>
        public static bool Between(this DateTime input, DateTime dataInicio, DateTime dataFim)
        {
            return input >= dataInicio && input <= dataFim;
        }

        /// <summary>
        /// Age in whole years today; one less while this year's birthday is still ahead.
        /// </summary>
        public static int Age(this DateTime birthday)
        {
            DateTime hoje = DateTime.Today;
            int idade = hoje.Year - birthday.Year;
            if (hoje < birthday.AddYears(idade))
            {
                idade--;
            }
            return idade;
        }

        /// <summary>
        /// A null date gives 0.
        /// </summary>
        public static int Age(this DateTime? birthday)
        {
            return birthday == null ? 0 : Age(birthday.Value);
        }

        /// <summary>
        /// Midnight of the month's last day; a month outside 1-12 means the current month, year 0
        /// the current year.
        /// </summary>
        public static DateTime LastDayOfMonth(int month = 0, int ano = 0)
        {
            month = month > 0 && month <= 12 ? month : DateTime.Now.Month;
            ano = ano != 0 ? ano : DateTime.Now.Year;
            return new DateTime(ano, month, DateTime.DaysInMonth(ano, month));
        }

        /// <summary>
        /// Age as text: years from two years on, months after two months, else days.
        /// </summary>
        public static string CalculaIdade(this DateTime source)
        {
            DateTime hoje = DateTime.Today;
            if (source <= hoje.AddYears(-2))
            {
                return string.Format("{0:0}{1}", source.Age(), " ano(s)");
            }
            if (source < hoje.AddMonths(-2))
            {
                int meses = (hoje.Year - source.Year) * 12 + (hoje.Month - source.Month);
                return string.Format("{0:0}{1}", hoje.Day >= source.Day ? meses : meses - 1, " mês(es)");
            }
            return string.Format("{0:0}{1}", (hoje - source).Days, " dia(s)");
        }
    }
}
