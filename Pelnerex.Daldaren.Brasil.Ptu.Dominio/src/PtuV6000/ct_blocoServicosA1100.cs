namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_blocoServicosA1100 {
        /// <remarks/>
        public ct_servico servico { get; set; }
        
        /// <remarks/>
        public decimal quantidadeServico { get; set; }
        
        /// <remarks/>
        public string descricaoServico { get; set; }
        
        /// <remarks/>
        public st_IdRespWsd idRespostaWsd { get; set; }
        
        /// <remarks/>
        public st_cdMensEspec codigoMensagemEspecifica { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoMensagemEspecificaSpecified { get; set; }
    }
}
