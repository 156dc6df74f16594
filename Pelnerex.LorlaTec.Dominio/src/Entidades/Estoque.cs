/*
 * A stock location with an optional Prestador and a required Descricao. PedidoCompra and
 * MovimentacaoDespesa both point to it through their Estoque property.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Estoque : EntidadeBase, IAggregateRoot
    {

        public Estoque(){ }

        public Prestador Prestador { get; set; }

        [Obrigatorio,TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
