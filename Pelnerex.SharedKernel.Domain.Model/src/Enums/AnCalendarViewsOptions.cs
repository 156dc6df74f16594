/*
 * Maps calendar view kinds to Description tokens, numbered implicitly from 0 so GridMonth is the
 * default; the tokens match the view buttons in AnCalendarHeaderOptions except listMonth, which
 * has no header counterpart.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum AnCalendarViewsOptions
    {
        [Description("dayGridMonth")]
        GridMonth,

        [Description("dayGridWeek")]
        GridWeek,

        [Description("dayGridDay")]
        GridDay,

        [Description("timeGridWeek")]
        TimeWeek,

        [Description("timeGridDay")]
        TimeDay,

        [Description("listMonth")]
        ListMonth,

        [Description("listWeek")]
        ListWeek,

        [Description("listDay")]
        ListDay
    }
}
