namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.LoteGuias {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_procedimentoExecutadoOdonto {
        
        private ct_procedimentoDados procedimentoField;
        
        private ct_procedimentoExecutadoOdontoDenteRegiao denteRegiaoField;
        
        private string denteFaceField;
        
        private string qtdProcField;
        
        private decimal qtdUSField;
        
        private bool qtdUSFieldSpecified;
        
        private decimal valorProcField;
        
        private bool valorProcFieldSpecified;
        
        private decimal valorFranquiaField;
        
        private bool valorFranquiaFieldSpecified;
        
        private dm_simNao autorizadoField;
        
        private bool autorizadoFieldSpecified;
        
        private System.DateTime dataRealizacaoField;
        
        public ct_procedimentoDados procedimento {
            get {
                return this.procedimentoField;
            }
            set {
                this.procedimentoField = value;
            }
        }
        
        public ct_procedimentoExecutadoOdontoDenteRegiao denteRegiao {
            get {
                return this.denteRegiaoField;
            }
            set {
                this.denteRegiaoField = value;
            }
        }
        
        public string denteFace {
            get {
                return this.denteFaceField;
            }
            set {
                this.denteFaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtdProc {
            get {
                return this.qtdProcField;
            }
            set {
                this.qtdProcField = value;
            }
        }
        
        public decimal qtdUS {
            get {
                return this.qtdUSField;
            }
            set {
                this.qtdUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qtdUSSpecified {
            get {
                return this.qtdUSFieldSpecified;
            }
            set {
                this.qtdUSFieldSpecified = value;
            }
        }
        
        public decimal valorProc {
            get {
                return this.valorProcField;
            }
            set {
                this.valorProcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorProcSpecified {
            get {
                return this.valorProcFieldSpecified;
            }
            set {
                this.valorProcFieldSpecified = value;
            }
        }
        
        public decimal valorFranquia {
            get {
                return this.valorFranquiaField;
            }
            set {
                this.valorFranquiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorFranquiaSpecified {
            get {
                return this.valorFranquiaFieldSpecified;
            }
            set {
                this.valorFranquiaFieldSpecified = value;
            }
        }
        
        public dm_simNao autorizado {
            get {
                return this.autorizadoField;
            }
            set {
                this.autorizadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autorizadoSpecified {
            get {
                return this.autorizadoFieldSpecified;
            }
            set {
                this.autorizadoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRealizacao {
            get {
                return this.dataRealizacaoField;
            }
            set {
                this.dataRealizacaoField = value;
            }
        }
    }
}
