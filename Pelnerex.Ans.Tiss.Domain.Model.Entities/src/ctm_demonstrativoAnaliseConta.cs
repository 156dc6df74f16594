namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_demonstrativoAnaliseConta {
        
        private ct_demonstrativoCabecalho cabecalhoDemonstrativoField;
        
        private ctm_demonstrativoAnaliseContaDadosPrestador dadosPrestadorField;
        
        private ctm_demonstrativoAnaliseContaDadosProtocolo[] dadosContaField;
        
        private decimal valorInformadoGeralField;
        
        private decimal valorProcessadoGeralField;
        
        private decimal valorLiberadoGeralField;
        
        private decimal valorGlosaGeralField;

        private bool valorGlosaGeralFieldSpecified;
        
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
        public ctm_demonstrativoAnaliseContaDadosPrestador dadosPrestador {
            get {
                return this.dadosPrestadorField;
            }
            set {
                this.dadosPrestadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("dadosProtocolo", IsNullable=false)]
        public ctm_demonstrativoAnaliseContaDadosProtocolo[] dadosConta {
            get {
                return this.dadosContaField;
            }
            set {
                this.dadosContaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorInformadoGeral {
            get {
                return this.valorInformadoGeralField;
            }
            set {
                this.valorInformadoGeralField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorProcessadoGeral {
            get {
                return this.valorProcessadoGeralField;
            }
            set {
                this.valorProcessadoGeralField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorLiberadoGeral {
            get {
                return this.valorLiberadoGeralField;
            }
            set {
                this.valorLiberadoGeralField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorGlosaGeral {
            get {
                return this.valorGlosaGeralField;
            }
            set {
                this.valorGlosaGeralField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorGlosaGeralSpecified {
            get {
                return this.valorGlosaGeralFieldSpecified;
            }
            set {
                this.valorGlosaGeralFieldSpecified = value;
            }
        }
    }
}
