using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
    public class situacaoAutorizacaoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoAutorizacao situacaoAutorizacaoField;
        
        private string hashField;
        
        private Signature signatureField;
        
        public void GetDadosAutorizacaoInternacao(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoInternacao autorizacaoInternacao)
        {
            mensagemErro = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoInternacao = situacaoAutorizacao.Item as ctm_autorizacaoInternacao;
        }
        
        public void GetDadosAutorizacaoServico(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
        }

        // Verificar se a autorização/procedimento possui alguma glosa para o determinado procedimento.
        public bool TemGlosa(int tabelaCodigo, string procedimentoCodigo, out ct_motivoGlosa motivoGlosa)
        {
            // caso sejá a glosa
            var ItemGlosa = this.situacaoAutorizacao.Item as ct_motivoGlosa;
            if (ItemGlosa != null)
            {
                motivoGlosa = ItemGlosa;
                return true;
            }

            // caso seja uma autorização, verifica o motivo geral
            var autorizacaoServico = this.situacaoAutorizacao.Item as ctm_autorizacaoServico;
            if (autorizacaoServico?.motivosNegativa != null)
            {
                motivoGlosa = autorizacaoServico.motivosNegativa.FirstOrDefault();
                return true;
            }

            // tenta encontra o motivo para o procedimento informado
            var procedimentoNegado = autorizacaoServico?.servicosAutorizados?.FirstOrDefault(x => Util.ToInt(x.procedimento.codigoTabela) == tabelaCodigo && x.procedimento.codigoProcedimento == procedimentoCodigo);
            motivoGlosa = procedimentoNegado?.motivosNegativa?.FirstOrDefault();
            return motivoGlosa != null;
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
