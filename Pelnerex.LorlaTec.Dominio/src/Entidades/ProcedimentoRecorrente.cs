/*
 * An aggregate root that pairs a Procedimento with a Quantidade, optionally for one contracted
 * UsuarioMed, since Contratado carries no Obrigatorio.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ProcedimentoRecorrente : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public ProcedimentoRecorrente()
        {
        }

        public UsuarioMed Contratado { get; set; }

        [Obrigatorio]
        [ExibirAuditoria]
        public Procedimento Procedimento { get; set; }

        [Obrigatorio]
        public int Quantidade { get; set; }
    }
}
