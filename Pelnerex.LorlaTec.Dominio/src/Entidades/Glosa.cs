/*
 * A reference entry pairing an integer Codigo tagged Unico(false) with a Descricao of at most 255
 * characters.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Glosa : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Glosa()
        {
        }

        [Obrigatorio]
        [Unico(false)]
        public int Codigo { get; set; }

        [Obrigatorio]
        [TamanhoString(255)]
        [ExibirAuditoria]
        public string Descricao { get; set; }

    }
}
