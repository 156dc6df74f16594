using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30401 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public class reciboCancelaGuiaWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_reciboCancelaGuia reciboCancelaGuiaField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_guiaCancelamentoRecibo reciboGuia)
        {
            mensagemErro = reciboCancelaGuia.Item as ct_motivoGlosa;
            reciboGuia = reciboCancelaGuia.Item as ct_guiaCancelamentoRecibo;
        }
        
        /// <remarks/>
        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        /// <remarks/>
        public ct_reciboCancelaGuia reciboCancelaGuia {
            get {
                return this.reciboCancelaGuiaField;
            }
            set {
                this.reciboCancelaGuiaField = value;
            }
        }
        
        /// <remarks/>
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        /// <remarks/>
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
