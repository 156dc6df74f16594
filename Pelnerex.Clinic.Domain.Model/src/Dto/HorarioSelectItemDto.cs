/*
 * Option for a time dropdown, where Value is submitted and Text is shown.
 */
using System;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class HorarioSelectItemDto
    {
        public HorarioSelectItemDto(string value, string text)
        {
            Value = value;
            Text = text;
        }

        public HorarioSelectItemDto(TimeSpan time)
        {
            // Value and Text share the same hour:minute text, so 8 h 30 min becomes "08:30"; the
            // day component of the TimeSpan is not shown.
            Value = time.ToString(@"hh\:mm");
            Text = time.ToString(@"hh\:mm");
        }

        public HorarioSelectItemDto()
        {
        }

        public string Value { get; set; }
        public string Text { get; set; }
    }
}
