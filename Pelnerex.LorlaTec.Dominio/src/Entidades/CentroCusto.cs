/*
 * A cost centre kept as its own aggregate root, identified only by Nome, which is tagged
 * Obrigatorio, Unico, TamanhoString(100) and ExibirAuditoria.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class CentroCusto : EntidadeBase, IAggregateRoot
    {
        public CentroCusto() { }

        [Obrigatorio, Unico(false), TamanhoString(100), ExibirAuditoria]
        public string Nome { get; set; }
    }
}
