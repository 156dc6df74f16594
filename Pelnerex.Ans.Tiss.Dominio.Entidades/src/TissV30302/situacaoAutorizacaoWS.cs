using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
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

        public void GetDadosAutorizacaoInternacao(out ct_motivoGlosa mensagemErro,
                                                                       out ctm_autorizacaoInternacao autorizacaoInternacao)
        {
            mensagemErro = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoInternacao = situacaoAutorizacao.Item as ctm_autorizacaoInternacao;
        }


        public void GetDadosAutorizacaoServico(out ct_motivoGlosa mensagemErro,
                                                                    out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
        }


        public bool TemGlosa(int tabelaCodigo,
                             string procedimentoCodigo,
                             out ct_motivoGlosa motivoGlosa)
        {
            var glosa = situacaoAutorizacao.Item as ct_motivoGlosa;

            if (glosa != null)
            {
                motivoGlosa = glosa;
                return true;
            }

            var autorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
            if (autorizacaoServico != null && autorizacaoServico.motivosNegativa != null)
            {
                motivoGlosa = autorizacaoServico.motivosNegativa.FirstOrDefault();
                return true;
            }

            var proced = autorizacaoServico?.servicosAutorizados
                                           ?.FirstOrDefault(x => x.procedimento.codigoTabela.ToInt() == tabelaCodigo &&
                                                                x.procedimento.codigoProcedimento == procedimentoCodigo);

            motivoGlosa = proced?.motivosNegativa?.FirstOrDefault();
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
