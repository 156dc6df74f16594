/*
 * An account aggregate with a Nome tagged Unico and a required decimal Saldo. Nothing in this
 * class updates Saldo, so callers set it directly.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Conta : EntidadeBase, IAggregateRoot
    {
        public Conta() { }

        [Obrigatorio, Unico(false), TamanhoString(100), ExibirAuditoria]
        public string Nome { get; set; }

        [Obrigatorio]
        public decimal Saldo { get; set; }
    }
}
