namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable=false)]
    public partial class pedidoAutorizacaoWS {
        /// <remarks/>
        public ct_cabecalhoTransacao cabecalhoTransacao { get; set; }
        /// <remarks/>
        public ct_pedidoAutorizacao pedidoAutorizacao { get; set; }
        /// <remarks/>
        public string hash { get; set; }
    }
}
