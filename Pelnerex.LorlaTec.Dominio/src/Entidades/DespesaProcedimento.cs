/*
 * A join entity tying a Despesa to a Procedimento for one Convenio, with all three tagged
 * Obrigatorio; it is not an aggregate root.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class DespesaProcedimento : EntidadeBase
    {
        public DespesaProcedimento()
        {
        }

        [Obrigatorio]
        [NaoSerializarOData]
        public Despesa Despesa { get; set; }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }
    }
}
