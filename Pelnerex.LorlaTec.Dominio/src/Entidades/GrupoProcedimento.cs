/*
 * Groups procedures under a required GrupoProcedimentoTuss reference. It keeps a required
 * Descricao shown in audits and an optional Sinonimo, each carrying a TamanhoString(100) tag.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class GrupoProcedimento : EntidadeBase, IAggregateRoot
    {
        public GrupoProcedimento() { }

        [Obrigatorio]
        public GrupoProcedimentoTuss GrupoProcedimentoTuss { get; set; }

        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }

        [TamanhoString(100)]
        public string Sinonimo { get; set; }
    }
}
