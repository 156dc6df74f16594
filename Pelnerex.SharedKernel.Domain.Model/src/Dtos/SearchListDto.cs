/*
 * Carries three string lists, each initialized empty so callers can add to them without null
 * checks unless a setter assigns null.
 */
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class SearchListDto
    {
        public List<string> Cidades { get; set; } = new List<string>();

        public List<string> Convenios { get; set; } = new List<string>();

        public List<string> Especialidades { get; set; } = new List<string>();
    }
}
