using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ct_elegibilidadeRecibo {
        
        private string registroANSField;
        
        private string numeroCarteiraField;
        
        private System.DateTime validadeCarteiraField;
        
        private bool validadeCarteiraFieldSpecified;
        
        private string nomeBeneficiarioField;
        
        private string numeroCNSField;

        private byte[] identificadorBeneficiarioField;
        
        private dm_simNao respostaSolicitacaoField;
        
        private ct_motivoGlosa[] motivosNegativaField;
        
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
        public string numeroCarteira {
            get {
                return this.numeroCarteiraField;
            }
            set {
                this.numeroCarteiraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime validadeCarteira {
            get {
                return this.validadeCarteiraField;
            }
            set {
                this.validadeCarteiraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validadeCarteiraSpecified {
            get {
                return this.validadeCarteiraFieldSpecified;
            }
            set {
                this.validadeCarteiraFieldSpecified = value;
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
        public string numeroCNS {
            get {
                return this.numeroCNSField;
            }
            set {
                this.numeroCNSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] identificadorBeneficiario
        {
            get {
                return this.identificadorBeneficiarioField;
            }
            set {
                this.identificadorBeneficiarioField = value;
            }
        }

        /// <remarks/>
        public dm_simNao respostaSolicitacao {
            get {
                return this.respostaSolicitacaoField;
            }
            set {
                this.respostaSolicitacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("motivoNegativa", IsNullable=false)]
        public ct_motivoGlosa[] motivosNegativa {
            get {
                return this.motivosNegativaField;
            }
            set {
                this.motivosNegativaField = value;
            }
        }
    }
}
