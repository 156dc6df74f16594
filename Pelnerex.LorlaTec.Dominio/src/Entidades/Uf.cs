/*
 * A reference entry with an integer Codigo, a Nome of at most 100 characters and a Sigla, each
 * tagged Unico(false).
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Uf : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Uf()
        {
        }

        [Obrigatorio]
        [Unico(false)]
        public int Codigo { get; set; }

        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(100)]
        public string Nome { get; set; }

        /// <summary>
        /// MinimumLength and the maximum are both 2, so Sigla must be exactly two characters.
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(2, MinimumLength = 2)]
        [ExibirAuditoria]
        public string Sigla { get; set; }
    }
}
