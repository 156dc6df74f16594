using System;
using System.Linq;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40001 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public class situacaoAutorizacaoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoAutorizacao situacaoAutorizacaoField;
        
        private string hashField;
        
        private Signature signatureField;

        public void GetDadosAutorizacaoInternacao(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoInternacao autorizacaoInternacao) {
            mensagemErro = this.situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoInternacao = this.situacaoAutorizacao.Item as ctm_autorizacaoInternacao;
        }

        public void GetDadosAutorizacaoServico(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico) {
            mensagemErro = this.situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = this.situacaoAutorizacao.Item as ctm_autorizacaoServico;
        }

        public bool TemGlosa(int tabelaCodigo, string procedimentoCodigo, out ct_motivoGlosa motivoGlosa) {
            var glosa = situacaoAutorizacao.Item as ct_motivoGlosa;
            if (glosa!= null) {
                motivoGlosa = glosa;
                return true;
            }

            var servicoAutorizado = situacaoAutorizacao.Item as ctm_autorizacaoServico;
            if (servicoAutorizado?.motivosNegativa != null) {
                motivoGlosa = new ct_motivoGlosa { codigoGlosa = servicoAutorizado.motivosNegativa.FirstOrDefault() };
                return true;
            }

            var servico = servicoAutorizado?.servicosAutorizados?.FirstOrDefault(x => Util.ToInt(x.procedimento.codigoTabela)==tabelaCodigo && x.procedimento.codigoProcedimento == procedimentoCodigo);
            motivoGlosa = servico?.motivosNegativa?.FirstOrDefault();
            return motivoGlosa!= null;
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
