namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.SolicitacaoProcedimento {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_anexoSituacaoInicial {
        
        private string registroANSField;
        
        private string numeroGuiaAnexoField;
        
        private string numeroGuiaReferenciadaField;
        
        private string numeroGuiaOperadoraField;
        
        private string nomeBeneficiarioField;
        
        private string numeroCarteiraField;
        
        private cto_anexoSituacaoInicialCt_situacaoInicial ct_situacaoInicialField;
        
        /// <remarks/>
        public string registroANS {
            get {
                return this.registroANSField;
            }
            set {
                this.registroANSField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaAnexo {
            get {
                return this.numeroGuiaAnexoField;
            }
            set {
                this.numeroGuiaAnexoField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaReferenciada {
            get {
                return this.numeroGuiaReferenciadaField;
            }
            set {
                this.numeroGuiaReferenciadaField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaOperadora {
            get {
                return this.numeroGuiaOperadoraField;
            }
            set {
                this.numeroGuiaOperadoraField = value;
            }
        }
        
        /// <remarks/>
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string numeroCarteira {
            get {
                return this.numeroCarteiraField;
            }
            set {
                this.numeroCarteiraField = value;
            }
        }
        
        /// <remarks/>
        public cto_anexoSituacaoInicialCt_situacaoInicial ct_situacaoInicial {
            get {
                return this.ct_situacaoInicialField;
            }
            set {
                this.ct_situacaoInicialField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_anexoSituacaoInicialCt_situacaoInicial {
        
        private ct_situacaoClinicaDentes[] situacaoClinicaField;
        
        private bool doencaPeriodontalField;
        
        private bool alteracaoTecidoMoleField;
        
        private string observacaoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("dentes", IsNullable=false)]
        public ct_situacaoClinicaDentes[] situacaoClinica {
            get {
                return this.situacaoClinicaField;
            }
            set {
                this.situacaoClinicaField = value;
            }
        }
        
        /// <remarks/>
        public bool doencaPeriodontal {
            get {
                return this.doencaPeriodontalField;
            }
            set {
                this.doencaPeriodontalField = value;
            }
        }
        
        /// <remarks/>
        public bool alteracaoTecidoMole {
            get {
                return this.alteracaoTecidoMoleField;
            }
            set {
                this.alteracaoTecidoMoleField = value;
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_situacaoClinicaDentes {
        
        private dm_dente elementoDentarioField;
        
        private dm_condicaoClinica condicaoClinicaField;
        
        /// <remarks/>
        public dm_dente elementoDentario {
            get {
                return this.elementoDentarioField;
            }
            set {
                this.elementoDentarioField = value;
            }
        }
        
        /// <remarks/>
        public dm_condicaoClinica condicaoClinica {
            get {
                return this.condicaoClinicaField;
            }
            set {
                this.condicaoClinicaField = value;
            }
        }
    }
}
