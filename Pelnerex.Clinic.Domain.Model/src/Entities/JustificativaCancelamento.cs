/*
 * Records why a MovimentacaoFinanceira was cancelled: the movement, the responsible UsuarioClinic,
 * and a required reason of up to 1500 characters.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class JustificativaCancelamento : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public  MovimentacaoFinanceira MovimentacaoFinanceira { get; set; }

        [Obrigatorio]
        public UsuarioClinic Responsavel { get; set; }

        [Obrigatorio, TamanhoString(1500)]
        public string Motivo { get; set; }
    }
}
