namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_identEquipeSADT {
        
        private dm_grauPart grauPartField;
        
        private bool grauPartFieldSpecified;
        
        private ct_identEquipeSADTCodProfissional codProfissionalField;
        
        private string nomeProfField;
        
        private dm_conselhoProfissional conselhoField;
        
        private string numeroConselhoProfissionalField;
        
        private dm_UF ufField;
        
        private dm_CBOS cBOSField;
        
        public dm_grauPart grauPart {
            get {
                return this.grauPartField;
            }
            set {
                this.grauPartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grauPartSpecified {
            get {
                return this.grauPartFieldSpecified;
            }
            set {
                this.grauPartFieldSpecified = value;
            }
        }
        
        public ct_identEquipeSADTCodProfissional codProfissional {
            get {
                return this.codProfissionalField;
            }
            set {
                this.codProfissionalField = value;
            }
        }
        
        public string nomeProf {
            get {
                return this.nomeProfField;
            }
            set {
                this.nomeProfField = value;
            }
        }
        
        public dm_conselhoProfissional conselho {
            get {
                return this.conselhoField;
            }
            set {
                this.conselhoField = value;
            }
        }
        
        public string numeroConselhoProfissional {
            get {
                return this.numeroConselhoProfissionalField;
            }
            set {
                this.numeroConselhoProfissionalField = value;
            }
        }
        
        public dm_UF UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
        
        public dm_CBOS CBOS {
            get {
                return this.cBOSField;
            }
            set {
                this.cBOSField = value;
            }
        }
    }
}
