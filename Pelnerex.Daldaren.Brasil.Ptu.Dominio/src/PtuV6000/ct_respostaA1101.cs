namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaA1101 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenExecutora { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigem { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoReferencia { get; set; }
        
        /// <remarks/>
        public ct_identificacaoBeneficiario identificacaoBeneficiario { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSolicitacao { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRespWSD { get; set; }
        
        /// <remarks/>
        public st_IdStBenef IdStBenef { get; set; }
        
        /// <remarks/>
        public st_versaoPTU numeroVersaoPTU { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("blocoServicos")]
        public ct_blocoServicosA1100[] blocoServicos { get; set; }
    }
}
