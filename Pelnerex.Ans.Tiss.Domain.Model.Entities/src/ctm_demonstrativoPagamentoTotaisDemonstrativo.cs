namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamentoTotaisDemonstrativo {
        
        private ctm_demonstrativoPagamentoTotaisDemonstrativoTotaisBrutosDemonstrativo totaisBrutosDemonstrativoField;
        
        private ct_descontos[] debitosCreditosDemonstrativoField;
        
        private ctm_demonstrativoPagamentoTotaisDemonstrativoTotaisLiquidosDemonstrativo totaisLiquidosDemonstrativoField;
        
        /// <remarks/>
        public ctm_demonstrativoPagamentoTotaisDemonstrativoTotaisBrutosDemonstrativo totaisBrutosDemonstrativo {
            get {
                return this.totaisBrutosDemonstrativoField;
            }
            set {
                this.totaisBrutosDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("debitosCreditosDemonstrativo")]
        public ct_descontos[] debitosCreditosDemonstrativo {
            get {
                return this.debitosCreditosDemonstrativoField;
            }
            set {
                this.debitosCreditosDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        public ctm_demonstrativoPagamentoTotaisDemonstrativoTotaisLiquidosDemonstrativo totaisLiquidosDemonstrativo {
            get {
                return this.totaisLiquidosDemonstrativoField;
            }
            set {
                this.totaisLiquidosDemonstrativoField = value;
            }
        }
    }
}
