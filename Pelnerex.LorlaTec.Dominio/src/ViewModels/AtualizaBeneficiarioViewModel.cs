/*
 * Pairs a Beneficiario with one BeneficiarioConvenio record so both travel as one payload.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class AtualizaBeneficiarioViewModel
    {
        public Beneficiario Beneficiario { get; set; }
        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }
    }
}
