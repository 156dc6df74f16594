namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_respostaPedidoServicoMensagensEspecificas {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mensagem")]
        public st_cdMensEspec[] mensagem { get; set; }
        /// <remarks/>
        public string descricaoMensagemEspec { get; set; }
    }
}
