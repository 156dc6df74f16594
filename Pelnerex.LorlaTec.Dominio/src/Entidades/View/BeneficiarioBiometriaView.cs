/*
 * View entity linking a beneficiary to one biometric record: its type, an identifier, whether it
 * is active, a persisted face id string and the contracted user view.
 */
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class BeneficiarioBiometriaView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public BeneficiarioView Beneficiario { get; set; }
        public TipoBiometria TipoBiometria { get; set; }
        public string Identificador { get; set; }
        public bool Ativa { get; set; }
        public string PersistedFaceId { get; set; }
        public UsuarioMedView Contratado { get; set; }
    }
}
