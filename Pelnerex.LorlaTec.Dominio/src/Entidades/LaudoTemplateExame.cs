/*
 * A join row tying a LaudoTemplate to an Exame. Only the exam is tagged Obrigatorio, and the
 * template back-reference is tagged NaoSerializarOData.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class LaudoTemplateExame : EntidadeBase
    {
        public LaudoTemplateExame() { }

        [NaoSerializarOData]
        public LaudoTemplate LaudoTemplate { get; set; }

        [Obrigatorio]
        public Exame Exame { get; set; }
    }
}
