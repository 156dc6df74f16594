namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_consultaDadosBeneficiario {
        private string numeroTransacaoPrestadoraField;
        private string codigoDaldarenField;
        private string codigoIdentificacaoField;
        private System.DateTime dataNascimentoField;
        private bool dataNascimentoFieldSpecified;
        private string nomeBeneficiarioField;
        private string ultimoSobrenomeBeneficiarioField;
        private string numeroCPFField;
        private string numeroCNSField;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataNascimento {
            get {
                return this.dataNascimentoField;
            }
            set {
                this.dataNascimentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataNascimentoSpecified {
            get {
                return this.dataNascimentoFieldSpecified;
            }
            set {
                this.dataNascimentoFieldSpecified = value;
            }
        }
        
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        public string ultimoSobrenomeBeneficiario {
            get {
                return this.ultimoSobrenomeBeneficiarioField;
            }
            set {
                this.ultimoSobrenomeBeneficiarioField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCNS {
            get {
                return this.numeroCNSField;
            }
            set {
                this.numeroCNSField = value;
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
