namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_dadosAnexoOPME {
        
        private string dsOPMEField;
        
        private string justificativaTecnicaField;
        
        private string dsMatSolicField;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;
        
        public string dsOPME {
            get {
                return this.dsOPMEField;
            }
            set {
                this.dsOPMEField = value;
            }
        }
        
        public string justificativaTecnica {
            get {
                return this.justificativaTecnicaField;
            }
            set {
                this.justificativaTecnicaField = value;
            }
        }
        
        public string dsMatSolic {
            get {
                return this.dsMatSolicField;
            }
            set {
                this.dsMatSolicField = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteOPME {
            get {
                return this.profissionalSolicitanteOPMEField;
            }
            set {
                this.profissionalSolicitanteOPMEField = value;
            }
        }
    }
}
