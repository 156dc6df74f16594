namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_respostaRequisicaoContagemBeneficiarios {

        /// <remarks/>
        public st_stRetorno statusResposta { get; set; }

        /// <remarks/>
        public ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivos numeroBeneficiariosAtivos { get; set; }

        /// <remarks/>
        public st_versaoPTU numeroVersaoPTU { get; set; }
    }
}
