#pragma warning disable 1591

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoProcedimentoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_solicitacaoProcedimento solicitacaoProcedimentoField;
        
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
        public ct_solicitacaoProcedimento solicitacaoProcedimento {
            get {
                return this.solicitacaoProcedimentoField;
            }
            set {
                this.solicitacaoProcedimentoField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoStatusAutorizacaoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoStatusAutorizacaoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_autorizacaoSolicitaStatus solicitacaoStatusAutorizacaoField;
        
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
        public ct_autorizacaoSolicitaStatus solicitacaoStatusAutorizacao {
            get {
                return this.solicitacaoStatusAutorizacaoField;
            }
            set {
                this.solicitacaoStatusAutorizacaoField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoStatusProtocoloWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoStatusProtocoloWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_protocoloSolicitacaoStatus solicitacaoStatusProtocoloField;
        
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
        public ct_protocoloSolicitacaoStatus solicitacaoStatusProtocolo {
            get {
                return this.solicitacaoStatusProtocoloField;
            }
            set {
                this.solicitacaoStatusProtocoloField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("situacaoProtocoloWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class situacaoProtocoloWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoProtocolo situacaoProtocoloField;
        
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
        public ct_situacaoProtocolo situacaoProtocolo {
            get {
                return this.situacaoProtocoloField;
            }
            set {
                this.situacaoProtocoloField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("pedidoElegibilidadeWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class pedidoElegibilidadeWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_elegibilidadeVerifica pedidoElegibilidadeField;
        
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
        public ct_elegibilidadeVerifica pedidoElegibilidade {
            get {
                return this.pedidoElegibilidadeField;
            }
            set {
                this.pedidoElegibilidadeField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("respostaElegibilidadeWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class respostaElegibilidadeWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_respostaElegibilidade respostaElegibilidadeField;
        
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
        public ct_respostaElegibilidade respostaElegibilidade {
            get {
                return this.respostaElegibilidadeField;
            }
            set {
                this.respostaElegibilidadeField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("loteAnexoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("protocoloRecebimentoAnexoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class protocoloRecebimentoAnexoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private protocoloRecebimentoAnexoWSLoteAnexo loteAnexoField;
        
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
        public protocoloRecebimentoAnexoWSLoteAnexo loteAnexo {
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoStatusRecursoGlosaWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoStatusRecursoGlosaWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_protocoloSolicitacaoStatus solicitacaoStatusProtocoloRecursoField;
        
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
        public ct_protocoloSolicitacaoStatus solicitacaoStatusProtocoloRecurso {
            get {
                return this.solicitacaoStatusProtocoloRecursoField;
            }
            set {
                this.solicitacaoStatusProtocoloRecursoField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("situacaoProtocoloRecursoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class situacaoProtocoloRecursoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_respostaGlosa situacaoProtocoloRecursoField;
        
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
        public ct_respostaGlosa situacaoProtocoloRecurso {
            get {
                return this.situacaoProtocoloRecursoField;
            }
            set {
                this.situacaoProtocoloRecursoField = value;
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

#pragma warning restore 1591
