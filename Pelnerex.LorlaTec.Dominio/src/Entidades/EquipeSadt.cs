/*
 * Participation record for a ProcedimentoExecutado. It links a Profissional with a
 * GrauParticipacao and the Cbo used, and all four references are required.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class EquipeSadt : EntidadeBase, IAggregateRoot
    {
        public EquipeSadt()
        {
        }

        [Obrigatorio, ExibirAuditoria]
        public ProcedimentoExecutado ProcedimentoExecutado { get; set; }

        [Obrigatorio]
        public GrauParticipacao GrauParticipacao { get; set; }

        [Obrigatorio]
        public Profissional Profissional { get; set; }

        [Obrigatorio]
        public Cbo Cbo { get; set; }
    }
}
