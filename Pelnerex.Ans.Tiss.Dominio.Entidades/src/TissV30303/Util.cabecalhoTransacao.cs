using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using Fenbetec.Dominio.Extensoes;
using System;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303 {
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cabecalhoTransacao {
        
        private cabecalhoTransacaoIdentificacaoTransacao identificacaoTransacaoField;
        
        private dm_tipoGlosa falhaNegocioField;
        
        private bool falhaNegocioFieldSpecified;
        
        private cabecalhoTransacaoOrigem origemField;
        
        private cabecalhoTransacaoDestino destinoField;
        
        private dm_versao padraoField;
        
        private ct_loginSenha loginSenhaPrestadorField;

        /// <remarks/>
        public cabecalhoTransacaoIdentificacaoTransacao identificacaoTransacao {
            get {
                return this.identificacaoTransacaoField;
            }
            set {
                this.identificacaoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public dm_tipoGlosa falhaNegocio {
            get {
                return this.falhaNegocioField;
            }
            set {
                this.falhaNegocioField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool falhaNegocioSpecified {
            get {
                return this.falhaNegocioFieldSpecified;
            }
            set {
                this.falhaNegocioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public cabecalhoTransacaoOrigem origem {
            get {
                return this.origemField;
            }
            set {
                this.origemField = value;
            }
        }
        
        /// <remarks/>
        public cabecalhoTransacaoDestino destino {
            get {
                return this.destinoField;
            }
            set {
                this.destinoField = value;
            }
        }
        
        /// <remarks/>
        public dm_versao Padrao {
            get {
                return this.padraoField;
            }
            set {
                this.padraoField = value;
            }
        }
        
        /// <remarks/>
        public ct_loginSenha loginSenhaPrestador {
            get {
                return this.loginSenhaPrestadorField;
            }
            set {
                this.loginSenhaPrestadorField = value;
            }
        }
    }
}
