using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define uma Glosa de uma Guia de um lote
    /// </summary>    
    public class GlosaGuiaLote : EntidadeBase
    {
        /// <summary>
        /// One denial reason for a batch guide. It is normally created through GuiaLote.AddGlosa,
        /// which also sets TemGlosa on the guide.
        /// </summary>
        public GlosaGuiaLote()
        {
        }

        /// <summary>
        /// Guide this denial belongs to. It is required.
        /// </summary>
        [Obrigatorio]
        public virtual GuiaLote GuiaLote { get; set; }

        /// <summary>
        /// Descrição da Glosa
        /// </summary>
        [Obrigatorio]
        [TamanhoString(200)]
        [ExibirAuditoria()]
        public virtual string Descricao { get; set; }
    }
}
