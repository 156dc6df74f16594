namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosTotaisPorProtocolo {
        
        private decimal valorTotalInformadoPorProtocoloField;
        
        private decimal valorTotalProcessadoPorProtocoloField;
        
        private decimal valorTotalGlosaPorProtocoloField;
        
        private decimal valorTotalFranquiaPorProtocoloField;
        
        private decimal valorTotalLiberadoPorProtocoloField;
        
        /// <remarks/>
        public decimal valorTotalInformadoPorProtocolo {
            get {
                return this.valorTotalInformadoPorProtocoloField;
            }
            set {
                this.valorTotalInformadoPorProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalProcessadoPorProtocolo {
            get {
                return this.valorTotalProcessadoPorProtocoloField;
            }
            set {
                this.valorTotalProcessadoPorProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalGlosaPorProtocolo {
            get {
                return this.valorTotalGlosaPorProtocoloField;
            }
            set {
                this.valorTotalGlosaPorProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalFranquiaPorProtocolo {
            get {
                return this.valorTotalFranquiaPorProtocoloField;
            }
            set {
                this.valorTotalFranquiaPorProtocoloField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalLiberadoPorProtocolo {
            get {
                return this.valorTotalLiberadoPorProtocoloField;
            }
            set {
                this.valorTotalLiberadoPorProtocoloField = value;
            }
        }
    }
}
