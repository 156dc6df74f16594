using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Permite definir quais prestadores e grupos de serviço estão vinculados
    /// </summary>
    public class PrestadorGrupoServico : EntidadeBase
    {     
        /// <summary>
        /// Link between a provider and a service group. Only the group is required.
        /// </summary>
        public PrestadorGrupoServico() { }

        /// <summary>
        /// Provider side of the link. It is not marked as required.
        /// </summary>
        [ExibirAuditoria()]
        public virtual Prestador Prestador { get; set; }

        /// <summary>
        /// Grupo de Serviços
        /// </summary>        
        [Obrigatorio]
        public virtual GrupoServico GrupoServico { get; set; }   
    }
}
