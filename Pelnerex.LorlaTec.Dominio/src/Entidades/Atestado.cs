/*
 * Aggregate root holding a description marked as required, at most 100 characters and shown in
 * auditing, a linked contracted user, and HTML text kept out of OData serialization.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Atestado : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Atestado() { }

        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
        
        public UsuarioMed Contratado { get; set; }
        
        [NaoSerializarOData]
        public string Html { get; set; }
    }
}
