/*
 * Marks a Procedimento as linked to a contracted UsuarioMed; DisponivelNaConsulta flags whether it
 * is offered in a consultation.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ContratadoProcedimento : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public ContratadoProcedimento()
        {
            // The explicit false matches the bool default.
            DisponivelNaConsulta = false;
        }

        [NaoSerializarOData]
        public UsuarioMed Contratado { get; set; }

        [Obrigatorio]
        [ExibirAuditoria]
        public Procedimento Procedimento { get; set; }

        public bool DisponivelNaConsulta { get; set; }
    }
}
