namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public partial class ct_cancelamento {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private string numeroVersaoPTUField;
        
        private string descricaoMotivoField;
        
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
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        public string descricaoMotivo {
            get {
                return this.descricaoMotivoField;
            }
            set {
                this.descricaoMotivoField = value;
            }
        }
    }
}
