using Pelnerex.Ans.Tiss.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>    
    /// Entidade de grupo de serviço
    /// </summary>
    public class GrupoServico : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Service group. Codigo is marked as unique and is limited to 10 characters.
        /// </summary>
        public GrupoServico()
        {            
        }

        /// <summary>
        /// Código deste Grupo de Serviço
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(10)]
        [ExibirAuditoria()]
        public virtual string Codigo { get; set; }

        /// <summary>
        /// Descrição deste Grupo de Serviço
        /// </summary>
        [Obrigatorio]
        [TamanhoString(200)]        
        public virtual string Descricao { get; set; }
    }
}
