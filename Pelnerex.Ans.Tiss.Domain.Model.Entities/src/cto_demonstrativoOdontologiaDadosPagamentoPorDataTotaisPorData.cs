namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaDadosPagamentoPorDataTotaisPorData {
        
        private decimal valorBrutonformadoPorDataField;
        
        private decimal valorBrutoProcessadoPorDataField;
        
        private decimal valorBrutoGlosaPorDataField;
        
        private decimal valorBrutoFranquiaPorDataField;
        
        private decimal valorBrutoLiberadoPorDataField;
        
        /// <remarks/>
        public decimal valorBrutonformadoPorData {
            get {
                return this.valorBrutonformadoPorDataField;
            }
            set {
                this.valorBrutonformadoPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorBrutoProcessadoPorData {
            get {
                return this.valorBrutoProcessadoPorDataField;
            }
            set {
                this.valorBrutoProcessadoPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorBrutoGlosaPorData {
            get {
                return this.valorBrutoGlosaPorDataField;
            }
            set {
                this.valorBrutoGlosaPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorBrutoFranquiaPorData {
            get {
                return this.valorBrutoFranquiaPorDataField;
            }
            set {
                this.valorBrutoFranquiaPorDataField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorBrutoLiberadoPorData {
            get {
                return this.valorBrutoLiberadoPorDataField;
            }
            set {
                this.valorBrutoLiberadoPorDataField = value;
            }
        }
    }
}
