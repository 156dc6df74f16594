using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("autorizacaoProcedimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class autorizacaoProcedimentoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoAutorizacao autorizacaoProcedimentoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro = autorizacaoProcedimento.Item as ct_motivoGlosa;
            autorizacaoServico = autorizacaoProcedimento.Item as ctm_autorizacaoServico;
        }

        public cabecalhoTransacao cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public ct_situacaoAutorizacao autorizacaoProcedimento {
            get {
                return this.autorizacaoProcedimentoField;
            }
            set {
                this.autorizacaoProcedimentoField = value;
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
