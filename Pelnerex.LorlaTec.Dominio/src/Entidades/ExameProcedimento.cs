/*
 * A join entity tying an Exame to a Procedimento for one Convenio, with all three tagged
 * Obrigatorio; it is not an aggregate root.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ExameProcedimento : EntidadeBase
    {
        public ExameProcedimento()
        {
        }

        [Obrigatorio]
        [NaoSerializarOData]
        public Exame Exame { get; set; }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }

        [Obrigatorio]
        public Convenio Convenio { get; set; }
    }
}
