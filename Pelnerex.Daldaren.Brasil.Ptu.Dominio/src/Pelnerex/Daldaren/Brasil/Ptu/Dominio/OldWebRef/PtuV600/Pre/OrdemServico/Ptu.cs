namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.OrdemServico {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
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
        
        /// <remarks/>
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        /// <remarks/>
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        /// <remarks/>
        public string planoTerapeutico {
            get {
                return this.planoTerapeuticoField;
            }
            set {
                this.planoTerapeuticoField = value;
            }
        }
        
        /// <remarks/>
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        /// <remarks/>
        public decimal alturaBenef {
            get {
                return this.alturaBenefField;
            }
            set {
                this.alturaBenefField = value;
            }
        }
        
        /// <remarks/>
        public decimal pesoBenef {
            get {
                return this.pesoBenefField;
            }
            set {
                this.pesoBenefField = value;
            }
        }
        
        /// <remarks/>
        public decimal supCorp {
            get {
                return this.supCorpField;
            }
            set {
                this.supCorpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        /// <remarks/>
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        /// <remarks/>
        public st_tpQuimio tpQuimio {
            get {
                return this.tpQuimioField;
            }
            set {
                this.tpQuimioField = value;
            }
        }
        
        /// <remarks/>
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        /// <remarks/>
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        /// <remarks/>
        public st_clTumor clTumor {
            get {
                return this.clTumorField;
            }
            set {
                this.clTumorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clTumorSpecified {
            get {
                return this.clTumorFieldSpecified;
            }
            set {
                this.clTumorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_clNodulo clNodulo {
            get {
                return this.clNoduloField;
            }
            set {
                this.clNoduloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clNoduloSpecified {
            get {
                return this.clNoduloFieldSpecified;
            }
            set {
                this.clNoduloFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_clMetastase clMetastase {
            get {
                return this.clMetastaseField;
            }
            set {
                this.clMetastaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clMetastaseSpecified {
            get {
                return this.clMetastaseFieldSpecified;
            }
            set {
                this.clMetastaseFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCiclos {
            get {
                return this.numeroCiclosField;
            }
            set {
                this.numeroCiclosField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cicloAtual {
            get {
                return this.cicloAtualField;
            }
            set {
                this.cicloAtualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasCicloAtual {
            get {
                return this.qtDiasCicloAtualField;
            }
            set {
                this.qtDiasCicloAtualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string intervaloCiclos {
            get {
                return this.intervaloCiclosField;
            }
            set {
                this.intervaloCiclosField = value;
            }
        }
        
        /// <remarks/>
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string dsAreaIrrad {
            get {
                return this.dsAreaIrradField;
            }
            set {
                this.dsAreaIrradField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtIrrad {
            get {
                return this.dtIrradField;
            }
            set {
                this.dtIrradField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtIrradSpecified {
            get {
                return this.dtIrradFieldSpecified;
            }
            set {
                this.dtIrradFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteQuimio {
            get {
                return this.profissionalSolicitanteQuimioField;
            }
            set {
                this.profissionalSolicitanteQuimioField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_dadosAnexoOPME {
        
        private string dsOPMEField;

        private string justificativaTecnicaField;

        private string dsMatSolicField;

        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;
        
        /// <remarks/>
        public string dsOPME {
            get {
                return this.dsOPMEField;
            }
            set {
                this.dsOPMEField = value;
            }
        }
        
        /// <remarks/>
        public string justificativaTecnica {
            get {
                return this.justificativaTecnicaField;
            }
            set {
                this.justificativaTecnicaField = value;
            }
        }
        
        /// <remarks/>
        public string dsMatSolic {
            get {
                return this.dsMatSolicField;
            }
            set {
                this.dsMatSolicField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteOPME {
            get {
                return this.profissionalSolicitanteOPMEField;
            }
            set {
                this.profissionalSolicitanteOPMEField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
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
        
        /// <remarks/>
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        /// <remarks/>
        public decimal quantidadeServico {
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }
        
        /// <remarks/>
        public string descricaoServico {
            get {
                return this.descricaoServicoField;
            }
            set {
                this.descricaoServicoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorSpecified {
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal valorUnitarioServico {
            get {
                return this.valorUnitarioServicoField;
            }
            set {
                this.valorUnitarioServicoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorUnitarioServicoSpecified {
            get {
                return this.valorUnitarioServicoFieldSpecified;
            }
            set {
                this.valorUnitarioServicoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string codigoAnvisa {
            get {
                return this.codigoAnvisaField;
            }
            set {
                this.codigoAnvisaField = value;
            }
        }
        
        /// <remarks/>
        public string referenciaMaterialFabricante {
            get {
                return this.referenciaMaterialFabricanteField;
            }
            set {
                this.referenciaMaterialFabricanteField = value;
            }
        }
        
        /// <remarks/>
        public st_tpAnexo tpAnexo {
            get {
                return this.tpAnexoField;
            }
            set {
                this.tpAnexoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataProv {
            get {
                return this.dataProvField;
            }
            set {
                this.dataProvField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataProvSpecified {
            get {
                return this.dataProvFieldSpecified;
            }
            set {
                this.dataProvFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal totalDosagem {
            get {
                return this.totalDosagemField;
            }
            set {
                this.totalDosagemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalDosagemSpecified {
            get {
                return this.totalDosagemFieldSpecified;
            }
            set {
                this.totalDosagemFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string unMedicamento {
            get {
                return this.unMedicamentoField;
            }
            set {
                this.unMedicamentoField = value;
            }
        }
        
        /// <remarks/>
        public st_cdViaAdmin cdViaAdmin {
            get {
                return this.cdViaAdminField;
            }
            set {
                this.cdViaAdminField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdViaAdminSpecified {
            get {
                return this.cdViaAdminFieldSpecified;
            }
            set {
                this.cdViaAdminFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtFrequencia {
            get {
                return this.qtFrequenciaField;
            }
            set {
                this.qtFrequenciaField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idPacote {
            get {
                return this.idPacoteField;
            }
            set {
                this.idPacoteField = value;
            }
        }
        
        /// <remarks/>
        public st_tpOrdem tpOrdem {
            get {
                return this.tpOrdemField;
            }
            set {
                this.tpOrdemField = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_conselhoProfissional {
        
        private st_siglaConselho siglaConselhoRequisitanteField;

        private string numeroConselhoRequisitanteField;

        private st_unidadeFederativa unidadeFederativaRequisitanteField;
        
        /// <remarks/>
        public st_siglaConselho siglaConselhoRequisitante {
            get {
                return this.siglaConselhoRequisitanteField;
            }
            set {
                this.siglaConselhoRequisitanteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroConselhoRequisitante {
            get {
                return this.numeroConselhoRequisitanteField;
            }
            set {
                this.numeroConselhoRequisitanteField = value;
            }
        }
        
        /// <remarks/>
        public st_unidadeFederativa unidadeFederativaRequisitante {
            get {
                return this.unidadeFederativaRequisitanteField;
            }
            set {
                this.unidadeFederativaRequisitanteField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_identificacaoPrestador {
        
        private string codigoDaldarenField;

        private string codigoPrestadorField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_ordemServico {
        
        private string numeroTransacaoOrigemBeneficiarioField;

        private ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private string codigoCIDField;

        private ct_identificacaoPrestador prestadorRequisitanteField;

        private ct_identificacaoPrestador prestadorExecutanteField;

        private st_cdEspec codigoEspecialidadeMedicaField;

        private bool codigoEspecialidadeMedicaFieldSpecified;

        private st_simNao idUrgenciaEmergenciaField;

        private System.DateTime dataSugeridaInternacaoField;

        private bool dataSugeridaInternacaoFieldSpecified;

        private System.DateTime dataValidadeAutorizacaoField;

        private string numeroTransacaoDaldarenSolicitanteField;

        private string codigoDaldarenSolicitanteField;

        private st_simNao idRNField;

        private st_simNao idAnexoField;

        private st_tpSexo tpSexoField;

        private bool tpSexoFieldSpecified;

        private string nrIdadeField;

        private ct_ordemServicoConselhoProfissional conselhoProfissionalField;

        private st_tpInternacao tpInternacaoField;

        private bool tpInternacaoFieldSpecified;

        private st_idAcidente idAcidenteField;

        private st_versaoPTU numeroVersaoPTUField;

        private string nrVerTissField;

        private string observacaoField;

        private string indicacaoClinicaField;

        private st_simNao idLiminarField;

        private string cdIBGEField;

        private ct_pedidoServico[] blocoServicoAutorizadoField;

        private ct_dadosAnexoOPME dadosAnexoOPMEField;

        private ct_dadosAnexoQuimio dadosAnexoQuimioField;

        private ct_dadosAnexoRadio dadosAnexoRadioField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string codigoCID {
            get {
                return this.codigoCIDField;
            }
            set {
                this.codigoCIDField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoPrestador prestadorRequisitante {
            get {
                return this.prestadorRequisitanteField;
            }
            set {
                this.prestadorRequisitanteField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoPrestador prestadorExecutante {
            get {
                return this.prestadorExecutanteField;
            }
            set {
                this.prestadorExecutanteField = value;
            }
        }
        
        /// <remarks/>
        public st_cdEspec codigoEspecialidadeMedica {
            get {
                return this.codigoEspecialidadeMedicaField;
            }
            set {
                this.codigoEspecialidadeMedicaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoEspecialidadeMedicaSpecified {
            get {
                return this.codigoEspecialidadeMedicaFieldSpecified;
            }
            set {
                this.codigoEspecialidadeMedicaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idUrgenciaEmergencia {
            get {
                return this.idUrgenciaEmergenciaField;
            }
            set {
                this.idUrgenciaEmergenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSugeridaInternacao {
            get {
                return this.dataSugeridaInternacaoField;
            }
            set {
                this.dataSugeridaInternacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataSugeridaInternacaoSpecified {
            get {
                return this.dataSugeridaInternacaoFieldSpecified;
            }
            set {
                this.dataSugeridaInternacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataValidadeAutorizacao {
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoDaldarenSolicitante {
            get {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idAnexo {
            get {
                return this.idAnexoField;
            }
            set {
                this.idAnexoField = value;
            }
        }
        
        /// <remarks/>
        public st_tpSexo tpSexo {
            get {
                return this.tpSexoField;
            }
            set {
                this.tpSexoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpSexoSpecified {
            get {
                return this.tpSexoFieldSpecified;
            }
            set {
                this.tpSexoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nrIdade {
            get {
                return this.nrIdadeField;
            }
            set {
                this.nrIdadeField = value;
            }
        }
        
        /// <remarks/>
        public ct_ordemServicoConselhoProfissional conselhoProfissional {
            get {
                return this.conselhoProfissionalField;
            }
            set {
                this.conselhoProfissionalField = value;
            }
        }
        
        /// <remarks/>
        public st_tpInternacao tpInternacao {
            get {
                return this.tpInternacaoField;
            }
            set {
                this.tpInternacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpInternacaoSpecified {
            get {
                return this.tpInternacaoFieldSpecified;
            }
            set {
                this.tpInternacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_idAcidente idAcidente {
            get {
                return this.idAcidenteField;
            }
            set {
                this.idAcidenteField = value;
            }
        }
        
        /// <remarks/>
        public st_versaoPTU numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        /// <remarks/>
        public string nrVerTiss {
            get {
                return this.nrVerTissField;
            }
            set {
                this.nrVerTissField = value;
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
        public string indicacaoClinica {
            get {
                return this.indicacaoClinicaField;
            }
            set {
                this.indicacaoClinicaField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idLiminar {
            get {
                return this.idLiminarField;
            }
            set {
                this.idLiminarField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cdIBGE {
            get {
                return this.cdIBGEField;
            }
            set {
                this.cdIBGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("servicoAutorizado", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoAutorizado {
            get {
                return this.blocoServicoAutorizadoField;
            }
            set {
                this.blocoServicoAutorizadoField = value;
            }
        }
        
        /// <remarks/>
        public ct_dadosAnexoOPME dadosAnexoOPME {
            get {
                return this.dadosAnexoOPMEField;
            }
            set {
                this.dadosAnexoOPMEField = value;
            }
        }
        
        /// <remarks/>
        public ct_dadosAnexoQuimio dadosAnexoQuimio {
            get {
                return this.dadosAnexoQuimioField;
            }
            set {
                this.dadosAnexoQuimioField = value;
            }
        }
        
        /// <remarks/>
        public ct_dadosAnexoRadio dadosAnexoRadio {
            get {
                return this.dadosAnexoRadioField;
            }
            set {
                this.dadosAnexoRadioField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_ordemServicoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        private string numeroViaCartaoField;

        private string nomeBeneficiarioField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroViaCartao {
            get {
                return this.numeroViaCartaoField;
            }
            set {
                this.numeroViaCartaoField = value;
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_ordemServicoConselhoProfissional : ct_conselhoProfissional {
        
        private string nomePrestadorRequisitanteField;
        
        /// <remarks/>
        public string nomePrestadorRequisitante {
            get {
                return this.nomePrestadorRequisitanteField;
            }
            set {
                this.nomePrestadorRequisitanteField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class respostaOrdemServicoWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_respostaOrdemServico respostaOrdemServicoField;

        private string hashField;
        
        /// <remarks/>
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public ct_respostaOrdemServico respostaOrdemServico {
            get {
                return this.respostaOrdemServicoField;
            }
            set {
                this.respostaOrdemServicoField = value;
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
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.OrdemServico {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class OrdemServicoOperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal OrdemServicoOperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public respostaOrdemServicoWS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((respostaOrdemServicoWS)(this.results[0]));
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.ConsultaDadosPrestador {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ConsultaDadosPrestadorBinding", Namespace="http://ptu.daldaren.coop.br/consultadadosprestador/webservices/V60_00")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_identificacaoPrestador))]
    public partial class ConsultaDadosPrestador : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ConsultaDadosPrestadorOperationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ConsultaDadosPrestador() {
            this.Url = global::Pelnerex.Daldaren.Brasil.Ptu.Dominio.Properties.Settings.Default.Pelnerex_Daldaren_Brasil_Ptu_Dominio_WebRef_PtuV600_Pre_ConsultaDadosPrestador_ConsultaDadosPrestador;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event ConsultaDadosPrestadorOperationCompletedEventHandler ConsultaDadosPrestadorOperationCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaConsultaDadosPrestadorWS", Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
        public respostaConsultaDadosPrestadorWS ConsultaDadosPrestadorOperation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")] consultaDadosPrestadorWS consultaDadosPrestadorWS) {
            object[] results = this.Invoke("ConsultaDadosPrestadorOperation", new object[] {
                        consultaDadosPrestadorWS});
            return ((respostaConsultaDadosPrestadorWS)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultaDadosPrestadorOperationAsync(consultaDadosPrestadorWS consultaDadosPrestadorWS) {
            this.ConsultaDadosPrestadorOperationAsync(consultaDadosPrestadorWS, null);
        }
        
        /// <remarks/>
        public void ConsultaDadosPrestadorOperationAsync(consultaDadosPrestadorWS consultaDadosPrestadorWS, object userState) {
            if ((this.ConsultaDadosPrestadorOperationOperationCompleted == null)) {
                this.ConsultaDadosPrestadorOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultaDadosPrestadorOperationOperationCompleted);
            }
            this.InvokeAsync("ConsultaDadosPrestadorOperation", new object[] {
                        consultaDadosPrestadorWS}, this.ConsultaDadosPrestadorOperationOperationCompleted, userState);
        }
        
        private void OnConsultaDadosPrestadorOperationOperationCompleted(object arg) {
            if ((this.ConsultaDadosPrestadorOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultaDadosPrestadorOperationCompleted(this, new ConsultaDadosPrestadorOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
