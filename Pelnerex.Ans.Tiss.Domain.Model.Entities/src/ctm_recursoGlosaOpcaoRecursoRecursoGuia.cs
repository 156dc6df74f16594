namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_recursoGlosaOpcaoRecursoRecursoGuia {
        
        private string numeroGuiaOrigemField;
        
        private string numeroGuiaOperadoraField;
        
        private string senhaField;
        
        private ctm_recursoGlosaOpcaoRecursoRecursoGuiaOpcaoRecursoGuia opcaoRecursoGuiaField;
        
        public string numeroGuiaOrigem {
            get {
                return this.numeroGuiaOrigemField;
            }
            set {
                this.numeroGuiaOrigemField = value;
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
        
        public ctm_recursoGlosaOpcaoRecursoRecursoGuiaOpcaoRecursoGuia opcaoRecursoGuia {
            get {
                return this.opcaoRecursoGuiaField;
            }
            set {
                this.opcaoRecursoGuiaField = value;
            }
        }
    }
}
