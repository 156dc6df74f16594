/*
 * Links a contracted UsuarioMed to a Convenio with an optional operator-side code of at most 20
 * characters and two day counts.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ContratadoConvenio : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public ContratadoConvenio()
        {
            // RetornoDias is set to 0 explicitly, and RetornoDiasPreNatal gets 0 from the int
            // default.
            RetornoDias = 0;
        }

        public UsuarioMed Contratado { get; set; }

        [Obrigatorio]
        [ExibirAuditoria]
        public Convenio Convenio { get; set; }

        [TamanhoString(20)]
        public string CodigoNaOperadora { get; set; }

        [Obrigatorio]
        public int RetornoDias { get; set; }

        [Obrigatorio]
        public int RetornoDiasPreNatal { get; set; }
    }
}
