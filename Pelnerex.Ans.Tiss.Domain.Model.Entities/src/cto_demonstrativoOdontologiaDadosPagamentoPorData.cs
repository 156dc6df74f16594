namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaDadosPagamentoPorData {
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataDadosPagamento dadosPagamentoField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolos[] protocolosField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataTotaisPorData totaisPorDataField;
        
        private ct_descontos[] debCredPorDataPagamentoField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataTotalLiquidoPorData totalLiquidoPorDataField;
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataDadosPagamento dadosPagamento {
            get {
                return this.dadosPagamentoField;
            }
            set {
                this.dadosPagamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("protocolos")]
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolos[] protocolos {
            get {
                return this.protocolosField;
            }
            set {
                this.protocolosField = value;
            }
        }
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataTotaisPorData totaisPorData {
            get {
                return this.totaisPorDataField;
            }
            set {
                this.totaisPorDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("descontos", IsNullable=false)]
        public ct_descontos[] debCredPorDataPagamento {
            get {
                return this.debCredPorDataPagamentoField;
            }
            set {
                this.debCredPorDataPagamentoField = value;
            }
        }
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataTotalLiquidoPorData totalLiquidoPorData {
            get {
                return this.totalLiquidoPorDataField;
            }
            set {
                this.totalLiquidoPorDataField = value;
            }
        }
    }
}
