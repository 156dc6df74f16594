/*
 * A join row linking one Kit to one Exame. Both sides are required, and the Kit back-reference is
 * tagged NaoSerializarOData.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class KitExame : EntidadeBase
    {
        public KitExame() { }

        [Obrigatorio, NaoSerializarOData]
        public Kit Kit { get; set; }

        [Obrigatorio]
        public Exame Exame { get; set; }
    }
}
