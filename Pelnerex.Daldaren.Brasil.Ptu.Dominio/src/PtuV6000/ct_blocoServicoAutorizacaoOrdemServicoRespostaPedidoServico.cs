namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_blocoServicoAutorizacaoOrdemServicoRespostaPedidoServico : ct_respostaPedidoServico {
        /// <remarks/>
        public st_idAutorizAudit indicaAutorizacaoAuditoria { get; set; }
    }
}
