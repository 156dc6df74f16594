namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public class reciboDocumentosWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private reciboDocumentosWSRecebimentoDocumento recebimentoDocumentoField;
        
        private string hashField;
        
        private Signature signaturesField;
        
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
        public reciboDocumentosWSRecebimentoDocumento recebimentoDocumento {
            get {
                return this.recebimentoDocumentoField;
            }
            set {
                this.recebimentoDocumentoField = value;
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
        public Signature Signatures {
            get {
                return this.signaturesField;
            }
            set {
                this.signaturesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public class reciboDocumentosWSRecebimentoDocumento {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mensagemErro", typeof(ct_motivoGlosa))]
        [System.Xml.Serialization.XmlElementAttribute("reciboDocumentos", typeof(ct_reciboDocumentos))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
