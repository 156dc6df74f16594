/*
 * Records why a MovimentacaoFinanceira was cancelled. It links the movement and the responsible
 * UsuarioMed and keeps the Motivo text, which is tagged NaoSerializarOData.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class JustificativaCancelamento : EntidadeBase, IAggregateRoot
    {
        public JustificativaCancelamento() { }

        [Obrigatorio]
        public MovimentacaoFinanceira MovimentacaoFinanceira { get; set; }

        [Obrigatorio]
        public UsuarioMed Responsavel { get; set; }

        [Obrigatorio, TamanhoString(1500), ExibirAuditoria, NaoSerializarOData]
        public string Motivo { get; set; }
    }
}
