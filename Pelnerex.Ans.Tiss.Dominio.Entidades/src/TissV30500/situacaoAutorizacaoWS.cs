namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30500
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class situacaoAutorizacaoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoAutorizacao situacaoAutorizacaoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDadosAutorizacaoInternacao(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoInternacao autorizacaoInternacao)
        {
            mensagemErro = this.situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoInternacao = this.situacaoAutorizacao.Item as ctm_autorizacaoInternacao;
        }

        public void GetDadosAutorizacaoServico(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro = this.situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = this.situacaoAutorizacao.Item as ctm_autorizacaoServico;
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
        public ct_situacaoAutorizacao situacaoAutorizacao {
            get {
                return this.situacaoAutorizacaoField;
            }
            set {
                this.situacaoAutorizacaoField = value;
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
