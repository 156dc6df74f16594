using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("reciboCancelaGuiaWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class reciboCancelaGuiaWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_reciboCancelaGuia reciboCancelaGuiaField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_guiaCancelamentoRecibo reciboGuia)
        {
            mensagemErro = reciboCancelaGuia.Item as ct_motivoGlosa;
            reciboGuia = reciboCancelaGuia.Item as ct_guiaCancelamentoRecibo;
        }

        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public ct_reciboCancelaGuia reciboCancelaGuia {
            get {
                return this.reciboCancelaGuiaField;
            }
            set {
                this.reciboCancelaGuiaField = value;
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
