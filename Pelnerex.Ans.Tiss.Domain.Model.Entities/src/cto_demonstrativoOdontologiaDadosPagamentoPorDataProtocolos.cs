namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolos {
        
        private string numeroLoteField;
        
        private string numeroProtocoloField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosDadosPagamentoGuia[] dadosPagamentoGuiaField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosTotaisPorProtocolo totaisPorProtocoloField;
        
        /// <remarks/>
        public string numeroLote {
            get {
                return this.numeroLoteField;
            }
            set {
                this.numeroLoteField = value;
            }
        }
        
        /// <remarks/>
        public string numeroProtocolo {
            get {
                return this.numeroProtocoloField;
            }
            set {
                this.numeroProtocoloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dadosPagamentoGuia")]
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosDadosPagamentoGuia[] dadosPagamentoGuia {
            get {
                return this.dadosPagamentoGuiaField;
            }
            set {
                this.dadosPagamentoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosTotaisPorProtocolo totaisPorProtocolo {
            get {
                return this.totaisPorProtocoloField;
            }
            set {
                this.totaisPorProtocoloField = value;
            }
        }
    }
}
