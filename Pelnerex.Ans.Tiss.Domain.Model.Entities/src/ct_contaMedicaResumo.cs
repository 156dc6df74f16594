namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_contaMedicaResumo {
        
        private string numeroLotePrestadorField;
        
        private string numeroProtocoloField;
        
        private System.DateTime dataProtocoloField;
        
        private ct_motivoGlosa glosaProtocoloField;
        
        private dm_statusProtocolo situacaoProtocoloField;
        
        private ct_contaMedicaResumoRelacaoGuias[] relacaoGuiasField;
        
        private decimal valorInformadoProtocoloField;
        
        private decimal valorProcessadoProtocoloField;
        
        private decimal valorLiberadoProtocoloField;
        
        private decimal valorGlosaProtocoloField;

        private bool valorGlosaProtocoloFieldSpecified;
        
        /// <remarks/>
        public string numeroLotePrestador {
            get {
                return this.numeroLotePrestadorField;
            }
            set {
                this.numeroLotePrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string numeroProtocolo {
            get {
                return this.numeroProtocoloField;
            }
            set {
                this.numeroProtocoloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataProtocolo {
            get {
                return this.dataProtocoloField;
            }
            set {
                this.dataProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public ct_motivoGlosa GlosaProtocolo {
            get {
                return this.glosaProtocoloField;
            }
            set {
                this.glosaProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public dm_statusProtocolo situacaoProtocolo {
            get {
                return this.situacaoProtocoloField;
            }
            set {
                this.situacaoProtocoloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("relacaoGuias")]
        public ct_contaMedicaResumoRelacaoGuias[] relacaoGuias {
            get {
                return this.relacaoGuiasField;
            }
            set {
                this.relacaoGuiasField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorInformadoProtocolo {
            get {
                return this.valorInformadoProtocoloField;
            }
            set {
                this.valorInformadoProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorProcessadoProtocolo {
            get {
                return this.valorProcessadoProtocoloField;
            }
            set {
                this.valorProcessadoProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorLiberadoProtocolo {
            get {
                return this.valorLiberadoProtocoloField;
            }
            set {
                this.valorLiberadoProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorGlosaProtocolo {
            get {
                return this.valorGlosaProtocoloField;
            }
            set {
                this.valorGlosaProtocoloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorGlosaProtocoloSpecified {
            get {
                return this.valorGlosaProtocoloFieldSpecified;
            }
            set {
                this.valorGlosaProtocoloFieldSpecified = value;
            }
        }
    }
}
