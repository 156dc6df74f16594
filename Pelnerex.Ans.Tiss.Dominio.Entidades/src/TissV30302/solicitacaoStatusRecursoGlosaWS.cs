using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoStatusRecursoGlosaWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoStatusRecursoGlosaWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_protocoloSolicitacaoStatus solicitacaoStatusProtocoloRecursoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public ct_protocoloSolicitacaoStatus solicitacaoStatusProtocoloRecurso {
            get {
                return this.solicitacaoStatusProtocoloRecursoField;
            }
            set {
                this.solicitacaoStatusProtocoloRecursoField = value;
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
        
        public Signature Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }
}
