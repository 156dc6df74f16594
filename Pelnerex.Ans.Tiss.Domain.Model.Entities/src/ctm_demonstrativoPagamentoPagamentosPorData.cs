namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamentoPagamentosPorData {
        
        private ct_pagamentoDados dadosPagamentoField;
        
        private ct_dadosResumoDemonstrativo[] dadosResumoField;
        
        private ctm_demonstrativoPagamentoPagamentosPorDataTotaisBrutosPorData totaisBrutosPorDataField;
        
        private ct_descontos[] debitosCreditosPorDataField;
        
        private ctm_demonstrativoPagamentoPagamentosPorDataTotaisLiquidosPorData totaisLiquidosPorDataField;
        
        /// <remarks/>
        public ct_pagamentoDados dadosPagamento {
            get {
                return this.dadosPagamentoField;
            }
            set {
                this.dadosPagamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("relacaoProtocolos", IsNullable=false)]
        public ct_dadosResumoDemonstrativo[] dadosResumo {
            get {
                return this.dadosResumoField;
            }
            set {
                this.dadosResumoField = value;
            }
        }
        
        /// <remarks/>
        public ctm_demonstrativoPagamentoPagamentosPorDataTotaisBrutosPorData totaisBrutosPorData {
            get {
                return this.totaisBrutosPorDataField;
            }
            set {
                this.totaisBrutosPorDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("debitosCreditos", IsNullable=false)]
        public ct_descontos[] debitosCreditosPorData {
            get {
                return this.debitosCreditosPorDataField;
            }
            set {
                this.debitosCreditosPorDataField = value;
            }
        }
        
        /// <remarks/>
        public ctm_demonstrativoPagamentoPagamentosPorDataTotaisLiquidosPorData totaisLiquidosPorData {
            get {
                return this.totaisLiquidosPorDataField;
            }
            set {
                this.totaisLiquidosPorDataField = value;
            }
        }
    }
}
