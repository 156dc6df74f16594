namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaStatusTransacao {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario { get; set; }
        /// <remarks/>
        public st_tpIdentificadorConfirmacao tpIdentificadorConfirmacao { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataValidadeAutorizacao { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataValidadeAutorizacaoSpecified { get; set; }
        /// <remarks/>
        public st_versaoPTU numeroVersaoPTU { get; set; }
        /// <remarks/>
        public st_tpSexo tpSexo { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpSexoSpecified { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtNasc { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtNascSpecified { get; set; }
        /// <remarks/>
        public string observacao { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable=false)]
        public ct_blocoServicoRespostaStatusRespostaPedidoServico[] blocoServicoRespostaPedido { get; set; }
    }
}
