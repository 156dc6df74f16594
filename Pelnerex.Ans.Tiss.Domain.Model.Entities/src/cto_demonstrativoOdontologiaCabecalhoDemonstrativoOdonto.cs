namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaCabecalhoDemonstrativoOdonto {
        
        private string registroANSField;
        
        private string numeroDemonstrativoField;
        
        private string nomeOperadoraField;
        
        private string cnpjOperField;
        
        private cto_demonstrativoOdontologiaCabecalhoDemonstrativoOdontoPeriodoProc periodoProcField;
        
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
        public string numeroDemonstrativo {
            get {
                return this.numeroDemonstrativoField;
            }
            set {
                this.numeroDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        public string nomeOperadora {
            get {
                return this.nomeOperadoraField;
            }
            set {
                this.nomeOperadoraField = value;
            }
        }
        
        /// <remarks/>
        public string cnpjOper {
            get {
                return this.cnpjOperField;
            }
            set {
                this.cnpjOperField = value;
            }
        }
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaCabecalhoDemonstrativoOdontoPeriodoProc periodoProc {
            get {
                return this.periodoProcField;
            }
            set {
                this.periodoProcField = value;
            }
        }
    }
}
