/*
 * A join row linking one Kit to one Procedimento. Both sides are required, and the Kit
 * back-reference is tagged NaoSerializarOData.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class KitProcedimento : EntidadeBase
    {
        public KitProcedimento() { }

        [Obrigatorio, NaoSerializarOData]
        public Kit Kit { get; set; }

        [Obrigatorio]
        public Procedimento Procedimento { get; set; }
    }
}
