namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_contaMedicaResumoRelacaoGuiasDetalhesGuia {
        
        private string sequencialItemField;
        
        private System.DateTime dataRealizacaoField;
        
        private ct_procedimentoDados procedimentoField;
        
        private dm_grauPart grauParticipacaoField;

        private bool grauParticipacaoFieldSpecified;
        
        private decimal valorInformadoField;
        
        private decimal qtdExecutadaField;
        
        private decimal valorProcessadoField;
        
        private decimal valorLiberadoField;
        
        private ct_contaMedicaResumoRelacaoGuiasDetalhesGuiaRelacaoGlosa[] relacaoGlosaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string sequencialItem {
            get {
                return this.sequencialItemField;
            }
            set {
                this.sequencialItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRealizacao {
            get {
                return this.dataRealizacaoField;
            }
            set {
                this.dataRealizacaoField = value;
            }
        }
        
        /// <remarks/>
        public ct_procedimentoDados procedimento {
            get {
                return this.procedimentoField;
            }
            set {
                this.procedimentoField = value;
            }
        }
        
        /// <remarks/>
        public dm_grauPart grauParticipacao {
            get {
                return this.grauParticipacaoField;
            }
            set {
                this.grauParticipacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grauParticipacaoSpecified {
            get {
                return this.grauParticipacaoFieldSpecified;
            }
            set {
                this.grauParticipacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal valorInformado {
            get {
                return this.valorInformadoField;
            }
            set {
                this.valorInformadoField = value;
            }
        }
        
        /// <remarks/>
        public decimal qtdExecutada {
            get {
                return this.qtdExecutadaField;
            }
            set {
                this.qtdExecutadaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorProcessado {
            get {
                return this.valorProcessadoField;
            }
            set {
                this.valorProcessadoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorLiberado {
            get {
                return this.valorLiberadoField;
            }
            set {
                this.valorLiberadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("relacaoGlosa")]
        public ct_contaMedicaResumoRelacaoGuiasDetalhesGuiaRelacaoGlosa[] relacaoGlosa {
            get {
                return this.relacaoGlosaField;
            }
            set {
                this.relacaoGlosaField = value;
            }
        }
    }
}
