namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_beneficiariosPessoaJuridica {

        /// <remarks/>
        public ct_gruposBeneficiarios situacao { get; set; }
    }
}
