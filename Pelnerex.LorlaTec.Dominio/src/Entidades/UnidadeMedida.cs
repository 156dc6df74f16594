/*
 * A unit of measure described by a single required Descricao, tagged Unico and shown in audits.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UnidadeMedida : EntidadeBase, IAggregateRoot
    {
        public UnidadeMedida() { }

        [Obrigatorio, Unico(false), TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
