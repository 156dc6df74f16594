namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoPagamento {
        
        private ct_demonstrativoCabecalho cabecalhoDemonstrativoField;
        
        private ctm_demonstrativoPagamentoDadosContratado dadosContratadoField;
        
        private ctm_demonstrativoPagamentoPagamentosPorData[] pagamentosField;
        
        private ctm_demonstrativoPagamentoTotaisDemonstrativo totaisDemonstrativoField;
        
        private string observacaoField;
        
        /// <remarks/>
        public ct_demonstrativoCabecalho cabecalhoDemonstrativo {
            get {
                return this.cabecalhoDemonstrativoField;
            }
            set {
                this.cabecalhoDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        public ctm_demonstrativoPagamentoDadosContratado dadosContratado {
            get {
                return this.dadosContratadoField;
            }
            set {
                this.dadosContratadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("pagamentosPorData", IsNullable=false)]
        public ctm_demonstrativoPagamentoPagamentosPorData[] pagamentos {
            get {
                return this.pagamentosField;
            }
            set {
                this.pagamentosField = value;
            }
        }
        
        /// <remarks/>
        public ctm_demonstrativoPagamentoTotaisDemonstrativo totaisDemonstrativo {
            get {
                return this.totaisDemonstrativoField;
            }
            set {
                this.totaisDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
    }
}
