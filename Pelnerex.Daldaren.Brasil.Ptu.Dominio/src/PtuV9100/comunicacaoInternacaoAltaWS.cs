using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    [XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00", IsNullable=false)]
    public class comunicacaoInternacaoAltaWS {
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_comunicacaoInternacaoAlta comunicacaoInternacaoAltaField;
        
        private string hashField;
        
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        public ct_comunicacaoInternacaoAlta comunicacaoInternacaoAlta {
            get {
                return this.comunicacaoInternacaoAltaField;
            }
            set {
                this.comunicacaoInternacaoAltaField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
    }
}
#pragma warning restore 1591
