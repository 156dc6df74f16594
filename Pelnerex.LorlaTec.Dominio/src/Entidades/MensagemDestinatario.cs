/*
 * Records one user type as a recipient of a message; the type is required, while the message link
 * has no Obrigatorio mark.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um item da Mensagem
    /// </summary>
    public class MensagemDestinatario : EntidadeBase
    {        
        public MensagemDestinatario()
        {
        }

        public virtual Mensagem Mensagem { get; set; }

        [Obrigatorio]
        public virtual TipoUsuario TipoUsuario { get; set; }
    }
}
