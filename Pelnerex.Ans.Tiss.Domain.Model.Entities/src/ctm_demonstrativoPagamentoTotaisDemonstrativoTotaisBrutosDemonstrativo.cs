namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamentoTotaisDemonstrativoTotaisBrutosDemonstrativo {
        
        private decimal valorInformadoBrutoField;
        
        private decimal valorProcessadoBrutoField;
        
        private decimal valorLiberadoBrutoField;
        
        private decimal valorGlosaBrutoField;
        
        /// <remarks/>
        public decimal valorInformadoBruto {
            get {
                return this.valorInformadoBrutoField;
            }
            set {
                this.valorInformadoBrutoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorProcessadoBruto {
            get {
                return this.valorProcessadoBrutoField;
            }
            set {
                this.valorProcessadoBrutoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorLiberadoBruto {
            get {
                return this.valorLiberadoBrutoField;
            }
            set {
                this.valorLiberadoBrutoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorGlosaBruto {
            get {
                return this.valorGlosaBrutoField;
            }
            set {
                this.valorGlosaBrutoField = value;
            }
        }
    }
}
