/*
 * An aggregate root linking a Beneficiario to one biometric record of a TipoBiometria, with an
 * Identificador, an optional PersistedFaceId of at most 100 characters and an optional UsuarioMed.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class BeneficiarioBiometria : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public BeneficiarioBiometria()
        {
            // New records start active.
            Ativa = true;
        }

        [Obrigatorio]
        public Beneficiario Beneficiario { get; set; }

        [Obrigatorio]
        [ExibirAuditoria]
        public TipoBiometria TipoBiometria { get; set; }


        [Obrigatorio]
        [NaoSerializarOData]
        public string Identificador { get; set; }

        public bool Ativa { get; set; }

        [TamanhoString(100)]
        public string PersistedFaceId { get; set; }

        public UsuarioMed Contratado { get; set; }

    }
}
