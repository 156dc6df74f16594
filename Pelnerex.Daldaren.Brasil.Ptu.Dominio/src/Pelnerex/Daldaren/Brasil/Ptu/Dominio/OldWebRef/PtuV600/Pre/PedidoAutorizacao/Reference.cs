namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoAutorizacao {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoServicoServico : ct_servico {
        
        private string descricaoServicoField;
        
        public string descricaoServico {
            get {
                return this.descricaoServicoField;
            }
            set {
                this.descricaoServicoField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_servico {
        
        private string sqitemField;
        
        private st_tpTabela tipoTabelaField;
        
        private string codigoServicoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string sqitem {
            get {
                return this.sqitemField;
            }
            set {
                this.sqitemField = value;
            }
        }
        
        public st_tpTabela tipoTabela {
            get {
                return this.tipoTabelaField;
            }
            set {
                this.tipoTabelaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoServico {
            get {
                return this.codigoServicoField;
            }
            set {
                this.codigoServicoField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoServicoMensagensEspecificas {
        
        private st_cdMensEspec[] mensagemField;
        
        private string descricaoMensagemEspecField;
        
        [System.Xml.Serialization.XmlElementAttribute("mensagem")]
        public st_cdMensEspec[] mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        public string descricaoMensagemEspec {
            get {
                return this.descricaoMensagemEspecField;
            }
            set {
                this.descricaoMensagemEspecField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoAutorizacao {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        private System.DateTime dataValidadeAutorizacaoField;
        
        private bool dataValidadeAutorizacaoFieldSpecified;
        
        private st_tpAutorizacao tpAutorizacaoField;
        
        private st_tpAcomodacao tpAcomodacaoField;
        
        private st_versaoPTU numeroVersaoPTUField;
        
        private st_tpSexo tpSexoField;
        
        private bool tpSexoFieldSpecified;
        
        private System.DateTime dtNascField;
        
        private bool dtNascFieldSpecified;
        
        private string observacaoField;
        
        private ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedidoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        public ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataValidadeAutorizacao {
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataValidadeAutorizacaoSpecified {
            get {
                return this.dataValidadeAutorizacaoFieldSpecified;
            }
            set {
                this.dataValidadeAutorizacaoFieldSpecified = value;
            }
        }
        
        public st_tpAutorizacao tpAutorizacao {
            get {
                return this.tpAutorizacaoField;
            }
            set {
                this.tpAutorizacaoField = value;
            }
        }
        
        public st_tpAcomodacao tpAcomodacao {
            get {
                return this.tpAcomodacaoField;
            }
            set {
                this.tpAcomodacaoField = value;
            }
        }
        
        public st_versaoPTU numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        public st_tpSexo tpSexo {
            get {
                return this.tpSexoField;
            }
            set {
                this.tpSexoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpSexoSpecified {
            get {
                return this.tpSexoFieldSpecified;
            }
            set {
                this.tpSexoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtNasc {
            get {
                return this.dtNascField;
            }
            set {
                this.dtNascField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtNascSpecified {
            get {
                return this.dtNascFieldSpecified;
            }
            set {
                this.dtNascFieldSpecified = value;
            }
        }
        
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable=false)]
        public ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedido {
            get {
                return this.blocoServicoRespostaPedidoField;
            }
            set {
                this.blocoServicoRespostaPedidoField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        private string nomeField;
        
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_identificacaoBeneficiario {
        
        private string codigoDaldarenField;
        
        private string codigoIdentificacaoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoIdentificacao {
            get {
                return this.codigoIdentificacaoField;
            }
            set {
                this.codigoIdentificacaoField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico : ct_respostaPedidoServico {
        
        private st_idAutoriz indicaAutorizacaoField;
        
        public st_idAutoriz indicaAutorizacao {
            get {
                return this.indicaAutorizacaoField;
            }
            set {
                this.indicaAutorizacaoField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_dadosAnexoRadio {
        
        private string descricaoDiagCitHistField;
        
        private string informacoesRelevantesField;
        
        private string dsRadioField;
        
        private System.DateTime dataDiagField;
        
        private bool dataDiagFieldSpecified;
        
        private string[] cdCIDField;
        
        private st_estadTumor estadTumorField;
        
        private st_cdFinalidade cdFinalidadeField;
        
        private st_cdEcog cdEcogField;
        
        private st_cdDiagImg cdDiagImgField;
        
        private bool cdDiagImgFieldSpecified;
        
        private string qtCamposField;
        
        private string qtDoseDiaField;
        
        private string qtDoseTotalField;
        
        private string qtDiasTratamentoField;
        
        private System.DateTime dtPrevAdminField;
        
        private string dsCirurgiaField;
        
        private System.DateTime dtCirurgiaField;
        
        private bool dtCirurgiaFieldSpecified;
        
        private string dsQuimioField;
        
        private System.DateTime dtQuimioField;
        
        private bool dtQuimioFieldSpecified;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteRadioField;
        
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        public string dsRadio {
            get {
                return this.dsRadioField;
            }
            set {
                this.dsRadioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        public st_cdDiagImg cdDiagImg {
            get {
                return this.cdDiagImgField;
            }
            set {
                this.cdDiagImgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdDiagImgSpecified {
            get {
                return this.cdDiagImgFieldSpecified;
            }
            set {
                this.cdDiagImgFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtCampos {
            get {
                return this.qtCamposField;
            }
            set {
                this.qtCamposField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseDia {
            get {
                return this.qtDoseDiaField;
            }
            set {
                this.qtDoseDiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseTotal {
            get {
                return this.qtDoseTotalField;
            }
            set {
                this.qtDoseTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasTratamento {
            get {
                return this.qtDiasTratamentoField;
            }
            set {
                this.qtDiasTratamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtPrevAdmin {
            get {
                return this.dtPrevAdminField;
            }
            set {
                this.dtPrevAdminField = value;
            }
        }
        
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtQuimio {
            get {
                return this.dtQuimioField;
            }
            set {
                this.dtQuimioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtQuimioSpecified {
            get {
                return this.dtQuimioFieldSpecified;
            }
            set {
                this.dtQuimioFieldSpecified = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteRadio {
            get {
                return this.profissionalSolicitanteRadioField;
            }
            set {
                this.profissionalSolicitanteRadioField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_identificacaoProfissionalSolic {
        
        private string nomeProfissionalField;
        
        private string numeroTelefoneField;
        
        private string enderecoEmailField;
        
        public string nomeProfissional {
            get {
                return this.nomeProfissionalField;
            }
            set {
                this.nomeProfissionalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTelefone {
            get {
                return this.numeroTelefoneField;
            }
            set {
                this.numeroTelefoneField = value;
            }
        }
        
        public string enderecoEmail {
            get {
                return this.enderecoEmailField;
            }
            set {
                this.enderecoEmailField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_dadosAnexoQuimio {
        
        private string descricaoDiagCitHistField;
        
        private string informacoesRelevantesField;
        
        private string planoTerapeuticoField;
        
        private string dsQuimioField;
        
        private decimal alturaBenefField;
        
        private decimal pesoBenefField;
        
        private decimal supCorpField;
        
        private System.DateTime dataDiagField;
        
        private bool dataDiagFieldSpecified;
        
        private string[] cdCIDField;
        
        private st_estadTumor estadTumorField;
        
        private st_tpQuimio tpQuimioField;
        
        private st_cdFinalidade cdFinalidadeField;
        
        private st_cdEcog cdEcogField;
        
        private st_clTumor clTumorField;
        
        private bool clTumorFieldSpecified;
        
        private st_clNodulo clNoduloField;
        
        private bool clNoduloFieldSpecified;
        
        private st_clMetastase clMetastaseField;
        
        private bool clMetastaseFieldSpecified;
        
        private string numeroCiclosField;
        
        private string cicloAtualField;
        
        private string qtDiasCicloAtualField;
        
        private string intervaloCiclosField;
        
        private string dsCirurgiaField;
        
        private System.DateTime dtCirurgiaField;
        
        private bool dtCirurgiaFieldSpecified;
        
        private string dsAreaIrradField;
        
        private System.DateTime dtIrradField;
        
        private bool dtIrradFieldSpecified;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteQuimioField;
        
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        public string planoTerapeutico {
            get {
                return this.planoTerapeuticoField;
            }
            set {
                this.planoTerapeuticoField = value;
            }
        }
        
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        public decimal alturaBenef {
            get {
                return this.alturaBenefField;
            }
            set {
                this.alturaBenefField = value;
            }
        }
        
        public decimal pesoBenef {
            get {
                return this.pesoBenefField;
            }
            set {
                this.pesoBenefField = value;
            }
        }
        
        public decimal supCorp {
            get {
                return this.supCorpField;
            }
            set {
                this.supCorpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        public st_tpQuimio tpQuimio {
            get {
                return this.tpQuimioField;
            }
            set {
                this.tpQuimioField = value;
            }
        }
        
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        public st_clTumor clTumor {
            get {
                return this.clTumorField;
            }
            set {
                this.clTumorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clTumorSpecified {
            get {
                return this.clTumorFieldSpecified;
            }
            set {
                this.clTumorFieldSpecified = value;
            }
        }
        
        public st_clNodulo clNodulo {
            get {
                return this.clNoduloField;
            }
            set {
                this.clNoduloField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clNoduloSpecified {
            get {
                return this.clNoduloFieldSpecified;
            }
            set {
                this.clNoduloFieldSpecified = value;
            }
        }
        
        public st_clMetastase clMetastase {
            get {
                return this.clMetastaseField;
            }
            set {
                this.clMetastaseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clMetastaseSpecified {
            get {
                return this.clMetastaseFieldSpecified;
            }
            set {
                this.clMetastaseFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCiclos {
            get {
                return this.numeroCiclosField;
            }
            set {
                this.numeroCiclosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cicloAtual {
            get {
                return this.cicloAtualField;
            }
            set {
                this.cicloAtualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasCicloAtual {
            get {
                return this.qtDiasCicloAtualField;
            }
            set {
                this.qtDiasCicloAtualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string intervaloCiclos {
            get {
                return this.intervaloCiclosField;
            }
            set {
                this.intervaloCiclosField = value;
            }
        }
        
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        public string dsAreaIrrad {
            get {
                return this.dsAreaIrradField;
            }
            set {
                this.dsAreaIrradField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtIrrad {
            get {
                return this.dtIrradField;
            }
            set {
                this.dtIrradField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtIrradSpecified {
            get {
                return this.dtIrradFieldSpecified;
            }
            set {
                this.dtIrradFieldSpecified = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteQuimio {
            get {
                return this.profissionalSolicitanteQuimioField;
            }
            set {
                this.profissionalSolicitanteQuimioField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_dadosAnexoOPME {
        
        private string dsOPMEField;
        
        private string justificativaTecnicaField;
        
        private string dsMatSolicField;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;
        
        public string dsOPME {
            get {
                return this.dsOPMEField;
            }
            set {
                this.dsOPMEField = value;
            }
        }
        
        public string justificativaTecnica {
            get {
                return this.justificativaTecnicaField;
            }
            set {
                this.justificativaTecnicaField = value;
            }
        }
        
        public string dsMatSolic {
            get {
                return this.dsMatSolicField;
            }
            set {
                this.dsMatSolicField = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteOPME {
            get {
                return this.profissionalSolicitanteOPMEField;
            }
            set {
                this.profissionalSolicitanteOPMEField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_pedidoServico {
        
        private ct_servico servicoField;
        
        private decimal quantidadeServicoField;
        
        private string descricaoServicoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;
        
        private decimal valorUnitarioServicoField;
        
        private bool valorUnitarioServicoFieldSpecified;
        
        private string codigoAnvisaField;
        
        private string referenciaMaterialFabricanteField;
        
        private st_tpAnexo tpAnexoField;
        
        private System.DateTime dataProvField;
        
        private bool dataProvFieldSpecified;
        
        private decimal totalDosagemField;
        
        private bool totalDosagemFieldSpecified;
        
        private string unMedicamentoField;
        
        private st_cdViaAdmin cdViaAdminField;
        
        private bool cdViaAdminFieldSpecified;
        
        private string qtFrequenciaField;
        
        private st_simNao idPacoteField;
        
        private st_tpOrdem tpOrdemField;
        
        private bool tpOrdemFieldSpecified;
        
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        public decimal quantidadeServico {
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }
        
        public string descricaoServico {
            get {
                return this.descricaoServicoField;
            }
            set {
                this.descricaoServicoField = value;
            }
        }
        
        public decimal valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorSpecified {
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        public decimal valorUnitarioServico {
            get {
                return this.valorUnitarioServicoField;
            }
            set {
                this.valorUnitarioServicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorUnitarioServicoSpecified {
            get {
                return this.valorUnitarioServicoFieldSpecified;
            }
            set {
                this.valorUnitarioServicoFieldSpecified = value;
            }
        }
        
        public string codigoAnvisa {
            get {
                return this.codigoAnvisaField;
            }
            set {
                this.codigoAnvisaField = value;
            }
        }
        
        public string referenciaMaterialFabricante {
            get {
                return this.referenciaMaterialFabricanteField;
            }
            set {
                this.referenciaMaterialFabricanteField = value;
            }
        }
        
        public st_tpAnexo tpAnexo {
            get {
                return this.tpAnexoField;
            }
            set {
                this.tpAnexoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataProv {
            get {
                return this.dataProvField;
            }
            set {
                this.dataProvField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataProvSpecified {
            get {
                return this.dataProvFieldSpecified;
            }
            set {
                this.dataProvFieldSpecified = value;
            }
        }
        
        public decimal totalDosagem {
            get {
                return this.totalDosagemField;
            }
            set {
                this.totalDosagemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalDosagemSpecified {
            get {
                return this.totalDosagemFieldSpecified;
            }
            set {
                this.totalDosagemFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string unMedicamento {
            get {
                return this.unMedicamentoField;
            }
            set {
                this.unMedicamentoField = value;
            }
        }
        
        public st_cdViaAdmin cdViaAdmin {
            get {
                return this.cdViaAdminField;
            }
            set {
                this.cdViaAdminField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdViaAdminSpecified {
            get {
                return this.cdViaAdminFieldSpecified;
            }
            set {
                this.cdViaAdminFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtFrequencia {
            get {
                return this.qtFrequenciaField;
            }
            set {
                this.qtFrequenciaField = value;
            }
        }
        
        public st_simNao idPacote {
            get {
                return this.idPacoteField;
            }
            set {
                this.idPacoteField = value;
            }
        }
        
        public st_tpOrdem tpOrdem {
            get {
                return this.tpOrdemField;
            }
            set {
                this.tpOrdemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpOrdemSpecified {
            get {
                return this.tpOrdemFieldSpecified;
            }
            set {
                this.tpOrdemFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_identificacaoPrestador {
        
        private string codigoDaldarenField;
        
        private string codigoPrestadorField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoPrestador {
            get {
                return this.codigoPrestadorField;
            }
            set {
                this.codigoPrestadorField = value;
            }
        }
    }
}
