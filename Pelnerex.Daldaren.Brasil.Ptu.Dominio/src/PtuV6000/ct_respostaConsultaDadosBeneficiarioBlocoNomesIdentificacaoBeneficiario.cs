namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_respostaConsultaDadosBeneficiarioBlocoNomesIdentificacaoBeneficiario : ct_identificacaoBeneficiario
    {
        private string nomeField;

        private System.DateTime dataNascimentoField;

        private string nomeCompletoField;

        private st_tpSexo sexoBeneficiarioField;

        private bool sexoBeneficiarioFieldSpecified;

        public string nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataNascimento
        {
            get
            {
                return this.dataNascimentoField;
            }
            set
            {
                this.dataNascimentoField = value;
            }
        }

        public string nomeCompleto
        {
            get
            {
                return this.nomeCompletoField;
            }
            set
            {
                this.nomeCompletoField = value;
            }
        }

        public st_tpSexo sexoBeneficiario
        {
            get
            {
                return this.sexoBeneficiarioField;
            }
            set
            {
                this.sexoBeneficiarioField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sexoBeneficiarioSpecified
        {
            get
            {
                return this.sexoBeneficiarioFieldSpecified;
            }
            set
            {
                this.sexoBeneficiarioFieldSpecified = value;
            }
        }
    }
}
