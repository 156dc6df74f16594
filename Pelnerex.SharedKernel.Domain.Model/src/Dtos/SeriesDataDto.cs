/*
 * Holds a named, colored series of integers; the constructor starts Data as an empty list rather
 * than null.
 */
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class SeriesDataDto
    {
        public SeriesDataDto()
        {
            Data = new List<int>();
        }

        public string Name { get; set; }
        public List<int> Data { get; set; }
        public string Color { get; set; }
    }
}
