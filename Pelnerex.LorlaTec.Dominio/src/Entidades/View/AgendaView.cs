/*
 * View entity that adds only a nullable scheduling status to the base entity members.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class AgendaView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public StatusAgendamento? StatusAgendamento { get; set; }
    }
}
