/*
 * Read-model entity carrying Nome, TelefoneResidencial, TelefoneCelular and Email strings;
 * ProducaoAtendimentoView references it as Beneficiario.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class BeneficiarioView : EntityBase
    {
        public string Nome { get; set; }
        public string TelefoneResidencial { get; set; }
        public string TelefoneCelular { get; set; }
        public string Email { get; set; }
    }
}
