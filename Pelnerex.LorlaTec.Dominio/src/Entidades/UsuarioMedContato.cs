/*
 * Stores one contact of a UsuarioMed: a required TipoContato and a required description of up to
 * 100 characters, shown in audit.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioMedContato : EntidadeBase
    {
        public UsuarioMedContato()
        {
        }

        /// <summary>
        /// Back-reference to the owner, left out of OData output and not marked required.
        /// </summary>
        [NaoSerializarOData]
        public virtual UsuarioMed UsuarioMed { get; set; }

        [Obrigatorio]
        public virtual TipoContato TipoContato { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string Descricao { get; set; }
    }
}
