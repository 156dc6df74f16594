using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um lote válido de um faturamento
    /// </summary>
    public class FaturamentoLote : EntidadeBase
    {
        /// <summary>
        /// Batch number chosen for a billing run. It is created through Faturamento.AddLote, which
        /// sets the back-reference.
        /// </summary>
        public FaturamentoLote()
        {
        }

        /// <summary>
        /// Faturamento ao qual pertence este lote
        /// </summary>
        [Obrigatorio]
        public virtual Faturamento Faturamento { get; set; }

        /// <summary>
        /// Número do lote selecionado para o faturamento
        /// </summary>
        [Obrigatorio]
        [TamanhoString(20)]
        [ExibirAuditoria()]
        public virtual string NumeroLote { get; set; }
    }
}
