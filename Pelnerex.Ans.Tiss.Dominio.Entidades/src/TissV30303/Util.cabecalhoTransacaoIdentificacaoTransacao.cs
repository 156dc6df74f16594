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
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cabecalhoTransacaoIdentificacaoTransacao {
        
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
        [XmlElementAttribute(DataType="date")]
        public System.DateTime dataRegistroTransacao {
            get {
                return this.dataRegistroTransacaoField;
            }
            set {
                this.dataRegistroTransacaoField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        [XmlElementAttribute(DataType="time")]
        public System.DateTime horaRegistroTransacao {
            get {
                return this.horaRegistroTransacaoField;
            }
            set {
                this.horaRegistroTransacaoField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(DataType="string", ElementName="horaRegistroTransacao")]
        public string horaRegistroTransacaoString
        {
            get
            {
                return horaRegistroTransacaoField.ToString("HH:mm:sszzz");
            }
            set
            {
                horaRegistroTransacaoField = DateTime.Parse(value);
            }
        }
    }
}
