namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_contaMedicaResumoRelacaoGuias {
        
        private string numeroGuiaPrestadorField;
        
        private string numeroGuiaOperadoraField;
        
        private string senhaField;
        
        private string nomeBeneficiarioField;
        
        private string numeroCarteiraField;
        
        private System.DateTime dataInicioFatField;
        
        private System.DateTime horaInicioFatField;
        
        private bool horaInicioFatFieldSpecified;
        
        private System.DateTime dataFimFatField;

        private bool dataFimFatFieldSpecified;
        
        private System.DateTime horaFimFatField;
        
        private bool horaFimFatFieldSpecified;
        
        private ct_motivoGlosa[] motivoGlosaGuiaField;
        
        private dm_statusProtocolo situacaoGuiaField;
        
        private ct_contaMedicaResumoRelacaoGuiasDetalhesGuia[] detalhesGuiaField;
        
        private decimal valorInformadoGuiaField;
        
        private decimal valorProcessadoGuiaField;
        
        private decimal valorLiberadoGuiaField;
        
        private decimal valorGlosaGuiaField;

        private bool valorGlosaGuiaFieldSpecified;
        
        /// <remarks/>
        public string numeroGuiaPrestador {
            get {
                return this.numeroGuiaPrestadorField;
            }
            set {
                this.numeroGuiaPrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaOperadora {
            get {
                return this.numeroGuiaOperadoraField;
            }
            set {
                this.numeroGuiaOperadoraField = value;
            }
        }
        
        /// <remarks/>
        public string senha {
            get {
                return this.senhaField;
            }
            set {
                this.senhaField = value;
            }
        }
        
        /// <remarks/>
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string numeroCarteira {
            get {
                return this.numeroCarteiraField;
            }
            set {
                this.numeroCarteiraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataInicioFat {
            get {
                return this.dataInicioFatField;
            }
            set {
                this.dataInicioFatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime horaInicioFat {
            get {
                return this.horaInicioFatField;
            }
            set {
                this.horaInicioFatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horaInicioFatSpecified {
            get {
                return this.horaInicioFatFieldSpecified;
            }
            set {
                this.horaInicioFatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataFimFat {
            get {
                return this.dataFimFatField;
            }
            set {
                this.dataFimFatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataFimFatSpecified {
            get {
                return this.dataFimFatFieldSpecified;
            }
            set {
                this.dataFimFatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime horaFimFat {
            get {
                return this.horaFimFatField;
            }
            set {
                this.horaFimFatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horaFimFatSpecified {
            get {
                return this.horaFimFatFieldSpecified;
            }
            set {
                this.horaFimFatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("motivoGlosaGuia")]
        public ct_motivoGlosa[] motivoGlosaGuia {
            get {
                return this.motivoGlosaGuiaField;
            }
            set {
                this.motivoGlosaGuiaField = value;
            }
        }
        
        /// <remarks/>
        public dm_statusProtocolo situacaoGuia {
            get {
                return this.situacaoGuiaField;
            }
            set {
                this.situacaoGuiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("detalhesGuia")]
        public ct_contaMedicaResumoRelacaoGuiasDetalhesGuia[] detalhesGuia {
            get {
                return this.detalhesGuiaField;
            }
            set {
                this.detalhesGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorInformadoGuia {
            get {
                return this.valorInformadoGuiaField;
            }
            set {
                this.valorInformadoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorProcessadoGuia {
            get {
                return this.valorProcessadoGuiaField;
            }
            set {
                this.valorProcessadoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorLiberadoGuia {
            get {
                return this.valorLiberadoGuiaField;
            }
            set {
                this.valorLiberadoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorGlosaGuia {
            get {
                return this.valorGlosaGuiaField;
            }
            set {
                this.valorGlosaGuiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorGlosaGuiaSpecified {
            get {
                return this.valorGlosaGuiaFieldSpecified;
            }
            set {
                this.valorGlosaGuiaFieldSpecified = value;
            }
        }
    }
}
