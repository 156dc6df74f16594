/*
 * Links one beneficiary to another, BeneficiarioRelacao, through a required TipoRelacionamento;
 * unlike most entities here it is not declared an aggregate root.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class BeneficiarioRelacionamento : EntityBase
    {
        public Beneficiario Beneficiario { get; set; }

        [Obrigatorio]
        public TipoRelacionamento TipoRelacionamento { get; set; }

        [Obrigatorio]
        public Beneficiario BeneficiarioRelacao { get; set; }
    }
}
