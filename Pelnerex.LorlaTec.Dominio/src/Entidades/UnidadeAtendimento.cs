using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define uma Unidade onde os Profissionais prestam atendimento para os beneficiários
    /// </summary>
    public class UnidadeAtendimento : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Operadora que esta Unidade de Atendimento faz parte, obrigatório.
        /// </summary>
        [Obrigatorio]
        public virtual Convenio Convenio { get; set; }

        /// <summary>
        /// Descrição desta Unidade
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(70)]
        [ExibirAuditoria()]
        public virtual string Descricao { get; set; }
    }
}
