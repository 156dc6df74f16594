/*
 * A UnidadeMedida aggregate root with Descricao, an integer Codigo and Sigla, all tagged
 * Obrigatorio, with TamanhoString limits of 100 and 20 on the two strings.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class UnidadeMedida : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }
        [Obrigatorio]
        public int Codigo { get; set; }
        [Obrigatorio]
        [TamanhoString(20)]
        public string Sigla { get; set; }

        public UnidadeMedida()
        {

        }
    }
}
