namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamentoTotaisDemonstrativoTotaisLiquidosDemonstrativo {
        
        private decimal totalDebitosDemonstrativoField;

        private decimal totalCreditosdemonstrativoField;

        private decimal valorLiberadoDemonstrativoField;
        
        /// <remarks/>
        public decimal totalDebitosDemonstrativo {
            get {
                return this.totalDebitosDemonstrativoField;
            }
            set {
                this.totalDebitosDemonstrativoField = value;
            }
        }

        /// <remarks/>
        public decimal totalCreditosdemonstrativo {
            get {
                return this.totalCreditosdemonstrativoField;
            }
            set {
                this.totalCreditosdemonstrativoField = value;
            }
        }

        /// <remarks/>
        public decimal valorLiberadoDemonstrativo {
            get {
                return this.valorLiberadoDemonstrativoField;
            }
            set {
                this.valorLiberadoDemonstrativoField = value;
            }
        }
    }
}
