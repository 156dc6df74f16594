namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.SolicitacaoProcedimento {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_odontoSolicitacaoGuia {
        
        private string registroANSField;
        
        private string numeroGuiaPrestadorField;
        
        private string numeroGuiaPrincipalField;
        
        private string numeroCarteiraField;
        
        private string nomeBeneficiarioField;
        
        private dm_simNao atendimentoRNField;
        
        private string numeroCNSField;
        
        private byte[] identificadorBeneficiarioField;
        
        private string planoBeneficiarioField;
        
        private string nomeEmpresaField;
        
        private string numeroTelefoneField;
        
        private string nomeTitularField;
        
        private cto_odontoSolicitacaoGuiaDadosProfissionaisResponsaveis dadosProfissionaisResponsaveisField;
        
        private cto_odontoSolicitacaoGuiaProcedimentosSolicitados[] procedimentosSolicitadosField;
        
        private System.DateTime dataTerminoTratField;
        
        private bool dataTerminoTratFieldSpecified;
        
        private dm_tipoAtendimentoOdonto tipoAtendimentoField;
        
        private decimal qtdTotalUSField;
        
        private bool qtdTotalUSFieldSpecified;
        
        private decimal valorTotalProcField;
        
        private decimal valorTotalFranquiaField;
        
        private bool valorTotalFranquiaFieldSpecified;
        
        private string observacaoField;
        
        private cto_anexoSituacaoInicial odontoInicialField;
        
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
        public string numeroGuiaPrincipal {
            get {
                return this.numeroGuiaPrincipalField;
            }
            set {
                this.numeroGuiaPrincipalField = value;
            }
        }
        
        /// <remarks/>
        public string numeroCarteira {
            get {
                return this.numeroCarteiraField;
            }
            set {
                this.numeroCarteiraField = value;
            }
        }
        
        /// <remarks/>
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public dm_simNao atendimentoRN {
            get {
                return this.atendimentoRNField;
            }
            set {
                this.atendimentoRNField = value;
            }
        }
        
        /// <remarks/>
        public string numeroCNS {
            get {
                return this.numeroCNSField;
            }
            set {
                this.numeroCNSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] identificadorBeneficiario {
            get {
                return this.identificadorBeneficiarioField;
            }
            set {
                this.identificadorBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string planoBeneficiario {
            get {
                return this.planoBeneficiarioField;
            }
            set {
                this.planoBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string nomeEmpresa {
            get {
                return this.nomeEmpresaField;
            }
            set {
                this.nomeEmpresaField = value;
            }
        }
        
        /// <remarks/>
        public string numeroTelefone {
            get {
                return this.numeroTelefoneField;
            }
            set {
                this.numeroTelefoneField = value;
            }
        }
        
        /// <remarks/>
        public string nomeTitular {
            get {
                return this.nomeTitularField;
            }
            set {
                this.nomeTitularField = value;
            }
        }
        
        /// <remarks/>
        public cto_odontoSolicitacaoGuiaDadosProfissionaisResponsaveis dadosProfissionaisResponsaveis {
            get {
                return this.dadosProfissionaisResponsaveisField;
            }
            set {
                this.dadosProfissionaisResponsaveisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("procedimentosSolicitados")]
        public cto_odontoSolicitacaoGuiaProcedimentosSolicitados[] procedimentosSolicitados {
            get {
                return this.procedimentosSolicitadosField;
            }
            set {
                this.procedimentosSolicitadosField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataTerminoTrat {
            get {
                return this.dataTerminoTratField;
            }
            set {
                this.dataTerminoTratField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataTerminoTratSpecified {
            get {
                return this.dataTerminoTratFieldSpecified;
            }
            set {
                this.dataTerminoTratFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public dm_tipoAtendimentoOdonto tipoAtendimento {
            get {
                return this.tipoAtendimentoField;
            }
            set {
                this.tipoAtendimentoField = value;
            }
        }
        
        /// <remarks/>
        public decimal qtdTotalUS {
            get {
                return this.qtdTotalUSField;
            }
            set {
                this.qtdTotalUSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qtdTotalUSSpecified {
            get {
                return this.qtdTotalUSFieldSpecified;
            }
            set {
                this.qtdTotalUSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalProc {
            get {
                return this.valorTotalProcField;
            }
            set {
                this.valorTotalProcField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalFranquia {
            get {
                return this.valorTotalFranquiaField;
            }
            set {
                this.valorTotalFranquiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorTotalFranquiaSpecified {
            get {
                return this.valorTotalFranquiaFieldSpecified;
            }
            set {
                this.valorTotalFranquiaFieldSpecified = value;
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
        public cto_anexoSituacaoInicial odontoInicial {
            get {
                return this.odontoInicialField;
            }
            set {
                this.odontoInicialField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_odontoSolicitacaoGuiaDadosProfissionaisResponsaveis {
        
        private string nomeProfSolicField;
        
        private string croSolicField;
        
        private dm_UF ufSolicField;
        
        private bool ufSolicFieldSpecified;
        
        private dm_CBOS cbosSolicField;
        
        private bool cbosSolicFieldSpecified;
        
        private string codigoProfExecField;
        
        private string nomeProfExecField;
        
        private string croExecField;
        
        private dm_UF ufExecField;
        
        private string cnesExecField;
        
        private string nomeProfExec2Field;
        
        private string croExec2Field;
        
        private dm_UF ufExec2Field;
        
        private bool ufExec2FieldSpecified;
        
        private dm_CBOS cbosExec2Field;
        
        /// <remarks/>
        public string nomeProfSolic {
            get {
                return this.nomeProfSolicField;
            }
            set {
                this.nomeProfSolicField = value;
            }
        }
        
        /// <remarks/>
        public string croSolic {
            get {
                return this.croSolicField;
            }
            set {
                this.croSolicField = value;
            }
        }
        
        /// <remarks/>
        public dm_UF ufSolic {
            get {
                return this.ufSolicField;
            }
            set {
                this.ufSolicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ufSolicSpecified {
            get {
                return this.ufSolicFieldSpecified;
            }
            set {
                this.ufSolicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public dm_CBOS cbosSolic {
            get {
                return this.cbosSolicField;
            }
            set {
                this.cbosSolicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cbosSolicSpecified {
            get {
                return this.cbosSolicFieldSpecified;
            }
            set {
                this.cbosSolicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string codigoProfExec {
            get {
                return this.codigoProfExecField;
            }
            set {
                this.codigoProfExecField = value;
            }
        }
        
        /// <remarks/>
        public string nomeProfExec {
            get {
                return this.nomeProfExecField;
            }
            set {
                this.nomeProfExecField = value;
            }
        }
        
        /// <remarks/>
        public string croExec {
            get {
                return this.croExecField;
            }
            set {
                this.croExecField = value;
            }
        }
        
        /// <remarks/>
        public dm_UF ufExec {
            get {
                return this.ufExecField;
            }
            set {
                this.ufExecField = value;
            }
        }
        
        /// <remarks/>
        public string cnesExec {
            get {
                return this.cnesExecField;
            }
            set {
                this.cnesExecField = value;
            }
        }
        
        /// <remarks/>
        public string nomeProfExec2 {
            get {
                return this.nomeProfExec2Field;
            }
            set {
                this.nomeProfExec2Field = value;
            }
        }
        
        /// <remarks/>
        public string croExec2 {
            get {
                return this.croExec2Field;
            }
            set {
                this.croExec2Field = value;
            }
        }
        
        /// <remarks/>
        public dm_UF ufExec2 {
            get {
                return this.ufExec2Field;
            }
            set {
                this.ufExec2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ufExec2Specified {
            get {
                return this.ufExec2FieldSpecified;
            }
            set {
                this.ufExec2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public dm_CBOS cbosExec2 {
            get {
                return this.cbosExec2Field;
            }
            set {
                this.cbosExec2Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_odontoSolicitacaoGuiaProcedimentosSolicitados {
        
        private ct_procedimentoDados procSolicField;
        
        private cto_odontoSolicitacaoGuiaProcedimentosSolicitadosDenteRegiao denteRegiaoField;
        
        private string denteFaceField;
        
        private string qtdProcField;
        
        private decimal qtdUSField;
        
        private bool qtdUSFieldSpecified;
        
        private decimal valorProcField;
        
        private decimal valorFranquiaField;
        
        private bool valorFranquiaFieldSpecified;
        
        private dm_simNao autField;
        
        private System.DateTime dataRealizacaoField;
        
        private bool dataRealizacaoFieldSpecified;
        
        /// <remarks/>
        public ct_procedimentoDados procSolic {
            get {
                return this.procSolicField;
            }
            set {
                this.procSolicField = value;
            }
        }
        
        /// <remarks/>
        public cto_odontoSolicitacaoGuiaProcedimentosSolicitadosDenteRegiao denteRegiao {
            get {
                return this.denteRegiaoField;
            }
            set {
                this.denteRegiaoField = value;
            }
        }
        
        /// <remarks/>
        public string denteFace {
            get {
                return this.denteFaceField;
            }
            set {
                this.denteFaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtdProc {
            get {
                return this.qtdProcField;
            }
            set {
                this.qtdProcField = value;
            }
        }
        
        /// <remarks/>
        public decimal qtdUS {
            get {
                return this.qtdUSField;
            }
            set {
                this.qtdUSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool qtdUSSpecified {
            get {
                return this.qtdUSFieldSpecified;
            }
            set {
                this.qtdUSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal valorProc {
            get {
                return this.valorProcField;
            }
            set {
                this.valorProcField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorFranquia {
            get {
                return this.valorFranquiaField;
            }
            set {
                this.valorFranquiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorFranquiaSpecified {
            get {
                return this.valorFranquiaFieldSpecified;
            }
            set {
                this.valorFranquiaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public dm_simNao aut {
            get {
                return this.autField;
            }
            set {
                this.autField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRealizacao {
            get {
                return this.dataRealizacaoField;
            }
            set {
                this.dataRealizacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataRealizacaoSpecified {
            get {
                return this.dataRealizacaoFieldSpecified;
            }
            set {
                this.dataRealizacaoFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_odontoSolicitacaoGuiaProcedimentosSolicitadosDenteRegiao {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("codDente", typeof(dm_dente))]
        [System.Xml.Serialization.XmlElementAttribute("codRegiao", typeof(dm_regiao))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
