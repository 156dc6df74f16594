namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_dadosAnexoOPME
    {

        private string dsOPMEField;

        private string justificativaTecnicaField;

        private string especMatSolicField;

        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
}
