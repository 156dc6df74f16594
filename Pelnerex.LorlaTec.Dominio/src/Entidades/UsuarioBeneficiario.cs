/*
 * Extends UsuarioMed with a card number of up to 50 characters that is shown in audit.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um Usuario com acesso ao sistema
    /// </summary>    
    public class UsuarioBeneficiario : UsuarioMed, IAggregateRoot
    {
        public UsuarioBeneficiario()
        {            
        }

        /// <summary>
        /// Marked Unico with true, while the codes on other entities here pass false.
        /// </summary>
        [Unico(true)]
        [TamanhoString(50)]
        [ExibirAuditoria()]
        public virtual string NumeroCartao { get; set; }
    }
}
