namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_respostaRequisicaoContagemBeneficiariosNumeroBeneficiariosAtivosCustoOperacional
    {

        private ct_beneficiariosPessoaFisica pessoaFisicaField;

        private ct_beneficiariosPessoaJuridica pessoaJuridicaField;

        /// <remarks/>
        public ct_beneficiariosPessoaFisica pessoaFisica
        {
            get
            {
                return this.pessoaFisicaField;
            }
            set
            {
                this.pessoaFisicaField = value;
            }
        }

        /// <remarks/>
        public ct_beneficiariosPessoaJuridica pessoaJuridica
        {
            get
            {
                return this.pessoaJuridicaField;
            }
            set
            {
                this.pessoaJuridicaField = value;
            }
        }
    }
}
