namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class protocoloRecebimentoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_recebimentoLote recebimentoLoteField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_protocoloRecebimento protocoloRecebimento)
        {
            mensagemErro = this.recebimentoLote.Item as ct_motivoGlosa;
            protocoloRecebimento = this.recebimentoLote.Item as ct_protocoloRecebimento;
        }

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
        public ct_recebimentoLote recebimentoLote {
            get {
                return this.recebimentoLoteField;
            }
            set {
                this.recebimentoLoteField = value;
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
