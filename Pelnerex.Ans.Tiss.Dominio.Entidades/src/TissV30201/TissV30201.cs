#pragma warning disable 1591

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201 {
    using System.Linq;
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("solicitacaoDemonstrativoRetornoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class solicitacaoDemonstrativoRetornoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_demonstrativoSolicitacao solicitacaoDemonstrativoRetornoField;
        
        private string hashField;
        
        private assinaturaDigital assinaturaDigitalField;
        
        public solicitacaoDemonstrativoRetornoWS GetSolicitacaoDemonstrativoRetorno(string contratadoNome, string contratadoCodigoNaOperadora, string convenioRegistroAns, string numeroProtocolo) {
            var solicitacao = new solicitacaoDemonstrativoRetornoWS();
            solicitacao.cabecalho = Util.RetornaCabecalhoTransacao(dm_tipoTransacao.SOLIC_DEMONSTRATIVO_RETORNO, "1", contratadoCodigoNaOperadora, convenioRegistroAns,ItemChoiceType.codigoPrestadorNaOperadora);

            solicitacao.solicitacaoDemonstrativoRetorno = new ct_demonstrativoSolicitacao {
                Item = new ct_demonstrativoSolicitacaoDemonstrativoAnalise {
                    dadosPrestador = new ct_contratadoDados {
                        Item = contratadoCodigoNaOperadora,
                        ItemElementName = ItemChoiceType1.codigoPrestadorNaOperadora,
                        nomeContratado = contratadoNome
                    },
                    dataSolicitacao = System.DateTime.Now,
                    protocolos = new string[] { numeroProtocolo }
                }
            };

            return solicitacao;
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
        public ct_demonstrativoSolicitacao solicitacaoDemonstrativoRetorno {
            get {
                return this.solicitacaoDemonstrativoRetornoField;
            }
            set {
                this.solicitacaoDemonstrativoRetornoField = value;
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
        public assinaturaDigital assinaturaDigital {
            get {
                return this.assinaturaDigitalField;
            }
            set {
                this.assinaturaDigitalField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("protocoloRecebimentoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class protocoloRecebimentoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_recebimentoLote recebimentoLoteField;
        
        private string hashField;
        
        private assinaturaDigital assinaturaDigitalField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_protocoloRecebimento protocoloRecebimento) {
            mensagemErro = recebimentoLote.Item as ct_motivoGlosa;
            protocoloRecebimento = recebimentoLote.Item as ct_protocoloRecebimento;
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
        public ct_recebimentoLote recebimentoLote {
            get {
                return this.recebimentoLoteField;
            }
            set {
                this.recebimentoLoteField = value;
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
        public assinaturaDigital assinaturaDigital {
            get {
                return this.assinaturaDigitalField;
            }
            set {
                this.assinaturaDigitalField = value;
            }
        }
    }

    /// <remarks/>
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
        
        private assinaturaDigital assinaturaDigitalField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico) {
            mensagemErro = autorizacaoProcedimento.Item as ct_motivoGlosa;
            autorizacaoServico = autorizacaoProcedimento.Item as ctm_autorizacaoServico;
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
        public assinaturaDigital assinaturaDigital {
            get {
                return this.assinaturaDigitalField;
            }
            set {
                this.assinaturaDigitalField = value;
            }
        }
    }

    /// <remarks/>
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
        
        private assinaturaDigital assinaturaDigitalField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_guiaCancelamentoRecibo reciboGuia) {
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
        public assinaturaDigital assinaturaDigital {
            get {
                return this.assinaturaDigitalField;
            }
            set {
                this.assinaturaDigitalField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("situacaoAutorizacaoWS", Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public partial class situacaoAutorizacaoWS {
        
        private cabecalhoTransacao cabecalhoField;
        
        private ct_situacaoAutorizacao situacaoAutorizacaoField;
        
        private string hashField;
        
        private assinaturaDigital assinaturaDigitalField;
        
        public void GetDados(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico) {
            mensagemErro = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
        }
        
        public bool TemGlosa(int tabelaCodigo, string procedimentoCodigo, out ct_motivoGlosa motivoGlosa) {

            var glosaItem = situacaoAutorizacao.Item as ct_motivoGlosa;
            if (glosaItem != null) {
                motivoGlosa = glosaItem;
                return true;
            }

            var situacaoGuia = situacaoAutorizacao.Item as ctm_autorizacaoServico;
            if (situacaoGuia?.motivosNegativa != null) {
                motivoGlosa = situacaoGuia.motivosNegativa.FirstOrDefault();
                return true;
            }

            var procedimento = situacaoGuia?.servicosAutorizados?.FirstOrDefault(x => Util.ToInt(x.procedimento.codigoTabela) == tabelaCodigo && x.procedimento.codigoProcedimento == procedimentoCodigo);
            motivoGlosa = procedimento?.motivosNegativa?.FirstOrDefault();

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
        public assinaturaDigital assinaturaDigital {
            get {
                return this.assinaturaDigitalField;
            }
            set {
                this.assinaturaDigitalField = value;
            }
        }
    }
}

#pragma warning restore 1591
