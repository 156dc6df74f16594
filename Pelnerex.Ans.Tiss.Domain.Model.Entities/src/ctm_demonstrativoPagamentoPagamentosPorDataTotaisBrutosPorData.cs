namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamentoPagamentosPorDataTotaisBrutosPorData {
        
        private decimal totalInformadoPorDataField;
        
        private decimal totalProcessadoPorDataField;
        
        private decimal totaLiberadoPorDataField;
        
        private decimal totalGlosaPorDataField;
        
        /// <remarks/>
        public decimal totalInformadoPorData {
            get {
                return this.totalInformadoPorDataField;
            }
            set {
                this.totalInformadoPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal totalProcessadoPorData {
            get {
                return this.totalProcessadoPorDataField;
            }
            set {
                this.totalProcessadoPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal totaLiberadoPorData {
            get {
                return this.totaLiberadoPorDataField;
            }
            set {
                this.totaLiberadoPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal totalGlosaPorData {
            get {
                return this.totalGlosaPorDataField;
            }
            set {
                this.totalGlosaPorDataField = value;
            }
        }
    }
}
