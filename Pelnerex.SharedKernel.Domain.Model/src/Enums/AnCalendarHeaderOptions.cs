/*
 * Maps calendar header options to string tokens held in Description attributes; members are
 * numbered implicitly from 0, so Empty, whose token is an empty string, is the default value.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum AnCalendarHeaderOptions
    {
        [Description("")]
        Empty,

        [Description("title")]
        Title,

        [Description("today")]
        Today,

        /// <summary>
        /// This token holds two comma-separated entries, unlike the other members, which hold one.
        /// </summary>
        [Description("prev,next")]
        PrevNext,

        [Description("prev")]
        Prev,

        [Description("next")]
        Next,

        [Description("prevYear")]
        PrevYear,

        [Description("nextYear")]
        NextYear,

        [Description("openCalendarButton")]
        OpenCalendarButton,

        /// <summary>
        /// From here on member names differ from their tokens: GridMonthViewButton carries
        /// dayGridMonth, and the other view buttons follow the same pattern.
        /// </summary>
        [Description("dayGridMonth")]
        GridMonthViewButton,

        [Description("dayGridWeek")]
        GridWeekViewButton,

        [Description("dayGridDay")]
        GridDayViewButton,

        [Description("timeGridDay")]
        TimeDayViewButton,

        [Description("timeGridWeek")]
        TimeWeekViewButton,

        [Description("listWeek")]
        ListWeekViewButton,

        [Description("listDay")]
        ListDayViewButton,
    }
}
