namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.SolicitacaoProcedimento {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_prorrogacaoSolicitacaoGuia {
        
        private string registroANSField;
        
        private string numeroGuiaPrestadorField;
        
        private string nrGuiaReferenciadaField;
        
        private ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario dadosBeneficiarioField;
        
        private ct_contratadoDados dadosContratadoSolicitanteField;
        
        private ct_contratadoProfissionalDados dadosProfissionalSolicitanteField;
        
        private ctm_prorrogacaoSolicitacaoGuiaDadosInternacao dadosInternacaoField;
        
        private ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais[] procedimentosAdicionaisField;
        
        private ctm_prorrogacaoSolicitacaoGuiaAnexoClinicoProrrogacao anexoClinicoProrrogacaoField;
        
        private string observacaoField;
        
        private System.DateTime dataSolicitacaoField;
        
        /// <remarks/>
        public string registroANS {
            get {
                return this.registroANSField;
            }
            set {
                this.registroANSField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaPrestador {
            get {
                return this.numeroGuiaPrestadorField;
            }
            set {
                this.numeroGuiaPrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string nrGuiaReferenciada {
            get {
                return this.nrGuiaReferenciadaField;
            }
            set {
                this.nrGuiaReferenciadaField = value;
            }
        }
        
        /// <remarks/>
        public ctm_prorrogacaoSolicitacaoGuiaDadosBeneficiario dadosBeneficiario {
            get {
                return this.dadosBeneficiarioField;
            }
            set {
                this.dadosBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public ct_contratadoDados dadosContratadoSolicitante {
            get {
                return this.dadosContratadoSolicitanteField;
            }
            set {
                this.dadosContratadoSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        public ct_contratadoProfissionalDados dadosProfissionalSolicitante {
            get {
                return this.dadosProfissionalSolicitanteField;
            }
            set {
                this.dadosProfissionalSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        public ctm_prorrogacaoSolicitacaoGuiaDadosInternacao dadosInternacao {
            get {
                return this.dadosInternacaoField;
            }
            set {
                this.dadosInternacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("procedimentosAdicionais")]
        public ctm_prorrogacaoSolicitacaoGuiaProcedimentosAdicionais[] procedimentosAdicionais {
            get {
                return this.procedimentosAdicionaisField;
            }
            set {
                this.procedimentosAdicionaisField = value;
            }
        }
        
        /// <remarks/>
        public ctm_prorrogacaoSolicitacaoGuiaAnexoClinicoProrrogacao anexoClinicoProrrogacao {
            get {
                return this.anexoClinicoProrrogacaoField;
            }
            set {
                this.anexoClinicoProrrogacaoField = value;
            }
        }
        
        /// <remarks/>
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSolicitacao {
            get {
                return this.dataSolicitacaoField;
            }
            set {
                this.dataSolicitacaoField = value;
            }
        }
    }
}
