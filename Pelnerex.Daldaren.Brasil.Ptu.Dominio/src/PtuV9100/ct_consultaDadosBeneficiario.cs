namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public partial class ct_consultaDadosBeneficiario {
        
        private string numeroTransacaoPrestadoraField;
        
        private string codigoDaldarenField;
        
        private string codigoIdentificacaoField;
        
        private string numeroCPFField;
        
        private string numeroVersaoPTUField;
        
        private string tokenField;
        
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
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        public string codigoIdentificacao {
            get {
                return this.codigoIdentificacaoField;
            }
            set {
                this.codigoIdentificacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCPF {
            get {
                return this.numeroCPFField;
            }
            set {
                this.numeroCPFField = value;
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
        
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
    }
}
