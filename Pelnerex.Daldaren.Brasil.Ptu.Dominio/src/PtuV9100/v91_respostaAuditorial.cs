namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public partial class ct_respostaAuditoria {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private System.DateTime dataValidadeAutorizacaoField;
        
        private bool dataValidadeAutorizacaoFieldSpecified;
        
        private st_tpAutorizacao tpAutorizacaoField;
        
        private string numeroVersaoPTUField;
        
        private string mensagemLivreField;
        
        private ct_blocoServicoRespostaAuditoriaRespostaPedidoServico[] blocoServicoRespostaAuditoriaField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataValidadeAutorizacao {
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataValidadeAutorizacaoSpecified {
            get {
                return this.dataValidadeAutorizacaoFieldSpecified;
            }
            set {
                this.dataValidadeAutorizacaoFieldSpecified = value;
            }
        }
        
        public st_tpAutorizacao tpAutorizacao {
            get {
                return this.tpAutorizacaoField;
            }
            set {
                this.tpAutorizacaoField = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        public string mensagemLivre {
            get {
                return this.mensagemLivreField;
            }
            set {
                this.mensagemLivreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable=false)]
        public ct_blocoServicoRespostaAuditoriaRespostaPedidoServico[] blocoServicoRespostaAuditoria {
            get {
                return this.blocoServicoRespostaAuditoriaField;
            }
            set {
                this.blocoServicoRespostaAuditoriaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public partial class ct_blocoServicoRespostaAuditoriaRespostaPedidoServico : ct_respostaPedidoServico {
        
        private st_idAutorizAudit indicaAutorizacaoAuditoriaField;
        
        public st_idAutorizAudit indicaAutorizacaoAuditoria {
            get {
                return this.indicaAutorizacaoAuditoriaField;
            }
            set {
                this.indicaAutorizacaoAuditoriaField = value;
            }
        }
    }
}
