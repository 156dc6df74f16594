namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class loteAnexoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_anexoLote loteAnexoField;
        
        private string hashField;
        
        private Signature signatureField;
        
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
        public ct_anexoLote loteAnexo {
            get {
                return this.loteAnexoField;
            }
            set {
                this.loteAnexoField = value;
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
        public Signature Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }
}
