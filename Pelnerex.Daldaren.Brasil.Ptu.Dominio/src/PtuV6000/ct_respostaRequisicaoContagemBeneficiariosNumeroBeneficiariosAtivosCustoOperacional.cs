namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivosCustoOperacional {
        
        /// <remarks/>
        public ct_beneficiariosPessoaFisica pessoaFisica { get; set; }
        
        /// <remarks/>
        public ct_beneficiariosPessoaJuridica pessoaJuridica { get; set; }
    }
}
