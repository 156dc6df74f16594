using System;

namespace Pelnerex.SharedKernel.Domain.Model.Helpers
{
    public static class DateTimeHelper
    {
        public static DateTime LastDayOfMonth(int month = 0, int ano = 0)
        {
            DateTime now = DateTime.Now;

            // A month outside 1-12, including the default 0, falls back to the current month, and
            // a year of 0 falls back to the current year.
            month = month > 0 && month <= 12 ? month : now.Month;
            ano = ano != 0 ? ano : now.Year;

            // Returns midnight of the last day, e.g. month 2, ano 2024 gives 29 Feb 2024.
            return new DateTime(ano, month, DateTime.DaysInMonth(ano, month));
        }
    }
}
