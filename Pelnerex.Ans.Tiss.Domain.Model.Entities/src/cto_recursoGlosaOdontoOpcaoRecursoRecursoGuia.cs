namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_recursoGlosaOdontoOpcaoRecursoRecursoGuia {
        
        private string numeroGuiaPrestadorField;
        
        private string numeroGuiaOperadoraField;
        
        private string senhaField;
        
        private string nomeBeneficiarioField;
        
        private dm_tipoGlosa codGlosaGuiaField;
        
        private string justificativaGuiaField;
        
        private cto_recursoGlosaOdontoOpcaoRecursoRecursoGuiaRecursoProcedimento[] recursoProcedimentoField;
        
        public string numeroGuiaPrestador {
            get {
                return this.numeroGuiaPrestadorField;
            }
            set {
                this.numeroGuiaPrestadorField = value;
            }
        }
        
        public string numeroGuiaOperadora {
            get {
                return this.numeroGuiaOperadoraField;
            }
            set {
                this.numeroGuiaOperadoraField = value;
            }
        }
        
        public string senha {
            get {
                return this.senhaField;
            }
            set {
                this.senhaField = value;
            }
        }
        
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        public dm_tipoGlosa codGlosaGuia {
            get {
                return this.codGlosaGuiaField;
            }
            set {
                this.codGlosaGuiaField = value;
            }
        }
        
        public string justificativaGuia {
            get {
                return this.justificativaGuiaField;
            }
            set {
                this.justificativaGuiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recursoProcedimento")]
        public cto_recursoGlosaOdontoOpcaoRecursoRecursoGuiaRecursoProcedimento[] recursoProcedimento {
            get {
                return this.recursoProcedimentoField;
            }
            set {
                this.recursoProcedimentoField = value;
            }
        }
    }
}
