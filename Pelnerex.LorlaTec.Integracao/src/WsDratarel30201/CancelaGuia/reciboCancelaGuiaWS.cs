#pragma warning disable 1591

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.CancelaGuia {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class reciboCancelaGuiaWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_reciboCancelaGuia reciboCancelaGuiaField;
        
        private string hashField;
        
        private assinaturaDigital assinaturaDigitalField;
        
        /// <remarks/>
        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        /// <remarks/>
        public ct_reciboCancelaGuia reciboCancelaGuia {
            get {
                return this.reciboCancelaGuiaField;
            }
            set {
                this.reciboCancelaGuiaField = value;
            }
        }
        
        /// <remarks/>
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        /// <remarks/>
        public assinaturaDigital assinaturaDigital {
            get {
                return this.assinaturaDigitalField;
            }
            set {
                this.assinaturaDigitalField = value;
            }
        }
    }
}

#pragma warning restore 1591
