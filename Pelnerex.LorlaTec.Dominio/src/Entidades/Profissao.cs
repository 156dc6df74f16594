/*
 * A reference entry holding only a Descricao tagged Obrigatorio, Unico(false) and at most 255
 * characters.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Profissao : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Profissao()
        {
        }

        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(255)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
