namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cabecalhoTransacaoIdentificacaoTransacao {
        
        private dm_tipoTransacao tipoTransacaoField;
        
        private string sequencialTransacaoField;
        
        private System.DateTime dataRegistroTransacaoField;
        
        private System.DateTime horaRegistroTransacaoField;
        
        /// <remarks/>
        public dm_tipoTransacao tipoTransacao {
            get {
                return this.tipoTransacaoField;
            }
            set {
                this.tipoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public string sequencialTransacao {
            get {
                return this.sequencialTransacaoField;
            }
            set {
                this.sequencialTransacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRegistroTransacao {
            get {
                return this.dataRegistroTransacaoField;
            }
            set {
                this.dataRegistroTransacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime horaRegistroTransacao {
            get {
                return this.horaRegistroTransacaoField;
            }
            set {
                this.horaRegistroTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType="string", ElementName="horaRegistroTransacao")]
        public string horaRegistroTransacaoString {
            get { return horaRegistroTransacaoField.ToString("HH:mm:sszzz"); }
            set { horaRegistroTransacaoField = System.DateTime.Parse(value); }
        }
    }
}
