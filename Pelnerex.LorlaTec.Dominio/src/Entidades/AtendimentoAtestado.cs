/*
 * An aggregate root that ties one AtendimentoClinica, tagged Obrigatorio, to an HTML body tagged
 * NaoSerializarOData and a Descricao tagged TamanhoString(100).
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoAtestado : EntidadeBase, IAggregateRoot
    {
        public AtendimentoAtestado() { }

        [Obrigatorio]
        public AtendimentoClinica AtendimentoClinica { get; set; }

        [NaoSerializarOData]
        public string Html { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Descricao { get; set; }

    }
}
