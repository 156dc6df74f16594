namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public partial class ct_statusTransacao {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora { get; set; }

        /// <remarks/>
        public st_versaoPTU numeroVersaoPTU { get; set; }
    }
}
