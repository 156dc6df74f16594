namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoServico {
        /// <remarks/>
        public ct_respostaPedidoServicoServico servico { get; set; }
        /// <remarks/>
        public decimal quantidadeAutorizada { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantidadeAutorizadaSpecified { get; set; }
        /// <remarks/>
        public ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificas { get; set; }
    }
}
