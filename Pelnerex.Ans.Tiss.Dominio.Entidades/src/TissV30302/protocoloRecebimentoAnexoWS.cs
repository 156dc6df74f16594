using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("protocoloRecebimentoAnexoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class protocoloRecebimentoAnexoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private protocoloRecebimentoAnexoWSLoteAnexo loteAnexoField;
        
        private string hashField;
        
        private Signature signaturesField;
        
        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public protocoloRecebimentoAnexoWSLoteAnexo loteAnexo {
            get {
                return this.loteAnexoField;
            }
            set {
                this.loteAnexoField = value;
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
        
        public Signature Signatures {
            get {
                return this.signaturesField;
            }
            set {
                this.signaturesField = value;
            }
        }
    }
}
