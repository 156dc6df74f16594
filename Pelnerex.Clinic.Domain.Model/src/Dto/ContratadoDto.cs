/*
 * Flat summary of a contracted party: identifier, name, type text and whether the executing
 * professional should be used.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class ContratadoDto
    {
        public long Id { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }
        public bool UtilizarProfissionalExecutante { get; set; }
    }
}
