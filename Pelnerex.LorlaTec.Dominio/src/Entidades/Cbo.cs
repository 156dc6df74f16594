/*
 * A reference entry pairing an integer Codigo with a Descricao tagged Obrigatorio, Unico(false)
 * and at most 255 characters.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Cbo : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Cbo()
        {
        }

        [Obrigatorio]
        public int Codigo { get; set; }        

        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(255)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
