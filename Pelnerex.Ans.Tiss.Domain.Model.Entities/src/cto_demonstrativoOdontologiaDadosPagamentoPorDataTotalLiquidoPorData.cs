namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaDadosPagamentoPorDataTotalLiquidoPorData {
        
        private decimal valorTotalDebitosPorDataField;
        
        private decimal valorTotalCreditosPorDataField;
        
        private decimal valorFinalAReceberPorDataField;
        
        /// <remarks/>
        public decimal valorTotalDebitosPorData {
            get {
                return this.valorTotalDebitosPorDataField;
            }
            set {
                this.valorTotalDebitosPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalCreditosPorData {
            get {
                return this.valorTotalCreditosPorDataField;
            }
            set {
                this.valorTotalCreditosPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorFinalAReceberPorData {
            get {
                return this.valorFinalAReceberPorDataField;
            }
            set {
                this.valorFinalAReceberPorDataField = value;
            }
        }
    }
}
