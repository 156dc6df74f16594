namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoServicoMensagensEspecificas {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mensagem")]
        public st_cdMensEspec[] mensagem { get; set; }
        /// <remarks/>
        public string descricaoMensagemEspec { get; set; }
    }
}
