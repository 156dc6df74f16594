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
    public partial class autorizacaoProcedimentoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoAutorizacao autorizacaoProcedimentoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro = this.autorizacaoProcedimento.Item as ct_motivoGlosa;
            autorizacaoServico = this.autorizacaoProcedimento.Item as ctm_autorizacaoServico;
        }

        public void GetDadosInternacao(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoInternacao autorizacaoInternacao)
        {
            mensagemErro = this.autorizacaoProcedimento.Item as ct_motivoGlosa;
            autorizacaoInternacao = this.autorizacaoProcedimento.Item as ctm_autorizacaoInternacao;
        }

        public void GetDadosProrrogacao(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoProrrogacao autorizacaoProrrogacao)
        {
            mensagemErro = this.autorizacaoProcedimento.Item as ct_motivoGlosa;
            autorizacaoProrrogacao = this.autorizacaoProcedimento.Item as ctm_autorizacaoProrrogacao;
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
        public ct_situacaoAutorizacao autorizacaoProcedimento {
            get {
                return this.autorizacaoProcedimentoField;
            }
            set {
                this.autorizacaoProcedimentoField = value;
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
