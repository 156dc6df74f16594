using Pelnerex.Ans.Tiss.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Permite definir quais prestadores e profissionais estão vinculados
    /// </summary>
    public class PrestadorProfissional : EntidadeBase, IAggregateRoot
    {     
        /// <summary>
        /// Link between a provider and a professional. Only the professional is required.
        /// </summary>
        public PrestadorProfissional() { }

        /// <summary>
        /// Provider side of the link. It is not marked as required.
        /// </summary>
        public virtual Prestador Prestador { get; set; }

        /// <summary>
        /// Profissional ligado a este Prestador
        /// </summary>        
        [Obrigatorio]
        [ExibirAuditoria()]
        public virtual Profissional Profissional { get; set; }   
    }
}
