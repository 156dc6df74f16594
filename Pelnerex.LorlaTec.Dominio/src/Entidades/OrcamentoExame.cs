/*
 * One exam line of an Orcamento, with a quantity, a unit value and a total. The total is stored,
 * not computed, so for 2 × 50.00 the caller sets 100.00.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class OrcamentoExame : EntidadeBase
    {
        public OrcamentoExame() { }

        [NaoSerializarOData]
        public Orcamento Orcamento { get; set; }
        [Obrigatorio]
        public Exame Exame { get; set; }
        [Obrigatorio]
        public decimal Quantidade { get; set; }

        [Obrigatorio]
        public decimal ValorUnitario { get; set; }

        [Obrigatorio]
        public decimal ValorTotal { get; set; }
    }
}
