/*
 * Records a cancellation tied to a UsuarioBeneficiario, with a contact e-mail, a protocol number
 * and an optional phone. Telefone is the only property without the Obrigatorio tag.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class CancelamentoLog : EntidadeBase, IAggregateRoot
    {
        public CancelamentoLog() { }

        [Obrigatorio]
        public UsuarioBeneficiario UsuarioBeneficiario { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Email { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string NumeroProtocolo { get; set; }

        [TamanhoString(20)]
        public string Telefone { get; set; }
    }
}
