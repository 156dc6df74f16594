namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_dadosAnexoOPME
    {

        private string dsOPMEField;

        private string justificativaTecnicaField;

        private string especMatSolicField;

        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;

        public string dsOPME
        {
            get
            {
                return this.dsOPMEField;
            }
            set
            {
                this.dsOPMEField = value;
            }
        }

        public string justificativaTecnica
        {
            get
            {
                return this.justificativaTecnicaField;
            }
            set
            {
                this.justificativaTecnicaField = value;
            }
        }

        public string especMatSolic
        {
            get
            {
                return this.especMatSolicField;
            }
            set
            {
                this.especMatSolicField = value;
            }
        }

        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteOPME
        {
            get
            {
                return this.profissionalSolicitanteOPMEField;
            }
            set
            {
                this.profissionalSolicitanteOPMEField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_identificacaoProfissionalSolic
    {

        private string nomeProfissionalField;

        private string numeroTelefoneField;

        private string enderecoEmailField;

        public string nomeProfissional
        {
            get
            {
                return this.nomeProfissionalField;
            }
            set
            {
                this.nomeProfissionalField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTelefone
        {
            get
            {
                return this.numeroTelefoneField;
            }
            set
            {
                this.numeroTelefoneField = value;
            }
        }

        public string enderecoEmail
        {
            get
            {
                return this.enderecoEmailField;
            }
            set
            {
                this.enderecoEmailField = value;
            }
        }
    }
}
