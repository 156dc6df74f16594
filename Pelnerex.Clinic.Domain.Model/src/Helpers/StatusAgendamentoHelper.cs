/*
 * Supplies a fixed palette: GetColors builds a new list on each call, pairing six integers with
 * hex colour strings in the order 0, 3, 2, 5, 4, 7.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.Clinic.Domain.Model.Helpers
{
    public class StatusAgendamentoHelper
    {

        public static List<BackgroundColor> GetColors(string propertyTooltip)
        {
            return new List<BackgroundColor>()
            {
                new(0, "#999999"),
                new(3, "#F43F5E"),
                new(2, "#10B981"),
                new(5, "#F59E0B"),
                new(4, "#21618C"),
                new(7, "#0EA5E9"),
            };
        }
    }
}
