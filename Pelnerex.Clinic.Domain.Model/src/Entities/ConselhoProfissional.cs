/*
 * Describes a professional council by numeric code, acronym and name; IsCRM checks the acronym.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class ConselhoProfissional : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public int Codigo { get; set; }

        [Obrigatorio]
        [TamanhoString(20)]
        public string Sigla { get; set; }

        [Obrigatorio]
        [TamanhoString(255)]
        public string Nome { get; set; }

        public bool IsCRM()
        {
            // The acronym is upper-cased with the current culture before the comparison, so "crm"
            // and "Crm" also match.
            return Sigla.ToUpper() == "CRM";
        }
    }
}
