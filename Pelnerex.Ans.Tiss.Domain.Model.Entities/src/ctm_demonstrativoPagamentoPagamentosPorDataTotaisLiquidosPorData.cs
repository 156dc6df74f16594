namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamentoPagamentosPorDataTotaisLiquidosPorData {
        
        private decimal totalDebitosPorDataField;
        
        private decimal totalCreditosPorDataField;
        
        private decimal liquidoPorDataField;
        
        /// <remarks/>
        public decimal totalDebitosPorData {
            get {
                return this.totalDebitosPorDataField;
            }
            set {
                this.totalDebitosPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal totalCreditosPorData {
            get {
                return this.totalCreditosPorDataField;
            }
            set {
                this.totalCreditosPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal liquidoPorData {
            get {
                return this.liquidoPorDataField;
            }
            set {
                this.liquidoPorDataField = value;
            }
        }
    }
}
