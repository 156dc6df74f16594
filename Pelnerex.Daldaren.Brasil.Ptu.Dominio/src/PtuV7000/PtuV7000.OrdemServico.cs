namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_servicoAceito {
        
        private ct_servico servicoField;
        
        private decimal quantidadeAutorizadaField;
        
        private bool quantidadeAutorizadaFieldSpecified;
        
        private st_idStatusOS idStatusField;
        
        private st_cdMensEspec[] mensagensErroField;
        
        private string descricaoMensagemEspecField;
        
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        public decimal quantidadeAutorizada {
            get {
                return this.quantidadeAutorizadaField;
            }
            set {
                this.quantidadeAutorizadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantidadeAutorizadaSpecified {
            get {
                return this.quantidadeAutorizadaFieldSpecified;
            }
            set {
                this.quantidadeAutorizadaFieldSpecified = value;
            }
        }
        
        public st_idStatusOS idStatus {
            get {
                return this.idStatusField;
            }
            set {
                this.idStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("codMensagemErro", IsNullable=false)]
        public st_cdMensEspec[] mensagensErro {
            get {
                return this.mensagensErroField;
            }
            set {
                this.mensagensErroField = value;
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
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_respostaOrdemServico {
        
        private string numeroTransacaoDaldarenSolicitanteField;
        
        private string codigoDaldarenSolicitanteField;
        
        private string numeroTransacaoPrestadoraField;
        
        private ct_identificacaoBeneficiario identificacaoBeneficiarioField;
        
        private string nomePrestadorField;
        
        private string numeroVersaoPTUField;
        
        private string observacaoField;
        
        private ct_servicoAceito[] blocoServicoAceitoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoDaldarenSolicitante {
            get {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        public ct_identificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        public string nomePrestador {
            get {
                return this.nomePrestadorField;
            }
            set {
                this.nomePrestadorField = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("servicoAceito", IsNullable=false)]
        public ct_servicoAceito[] blocoServicoAceito {
            get {
                return this.blocoServicoAceitoField;
            }
            set {
                this.blocoServicoAceitoField = value;
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_conselhoProfissional {
        
        private st_siglaConselho siglaConselhoRequisitanteField;
        
        private string numeroConselhoRequisitanteField;
        
        private st_unidadeFederativa unidadeFederativaRequisitanteField;
        
        public st_siglaConselho siglaConselhoRequisitante {
            get {
                return this.siglaConselhoRequisitanteField;
            }
            set {
                this.siglaConselhoRequisitanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroConselhoRequisitante {
            get {
                return this.numeroConselhoRequisitanteField;
            }
            set {
                this.numeroConselhoRequisitanteField = value;
            }
        }
        
        public st_unidadeFederativa unidadeFederativaRequisitante {
            get {
                return this.unidadeFederativaRequisitanteField;
            }
            set {
                this.unidadeFederativaRequisitanteField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_ordemServico {
        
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
        
        private string numeroVersaoPTUField;
        
        private string nrVerTissField;
        
        private string observacaoField;
        
        private string indicacaoClinicaField;
        
        private st_simNao idLiminarField;
        
        private string cdIBGEField;
        
        private ct_pedidoServico[] blocoServicoAutorizadoField;
        
        private ct_dadosAnexoOPME dadosAnexoOPMEField;
        
        private ct_dadosAnexoQuimio dadosAnexoQuimioField;
        
        private ct_dadosAnexoRadio dadosAnexoRadioField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        public ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        public string codigoCID {
            get {
                return this.codigoCIDField;
            }
            set {
                this.codigoCIDField = value;
            }
        }
        
        public ct_identificacaoPrestador prestadorRequisitante {
            get {
                return this.prestadorRequisitanteField;
            }
            set {
                this.prestadorRequisitanteField = value;
            }
        }
        
        public ct_identificacaoPrestador prestadorExecutante {
            get {
                return this.prestadorExecutanteField;
            }
            set {
                this.prestadorExecutanteField = value;
            }
        }
        
        public st_cdEspec codigoEspecialidadeMedica {
            get {
                return this.codigoEspecialidadeMedicaField;
            }
            set {
                this.codigoEspecialidadeMedicaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoEspecialidadeMedicaSpecified {
            get {
                return this.codigoEspecialidadeMedicaFieldSpecified;
            }
            set {
                this.codigoEspecialidadeMedicaFieldSpecified = value;
            }
        }
        
        public st_simNao idUrgenciaEmergencia {
            get {
                return this.idUrgenciaEmergenciaField;
            }
            set {
                this.idUrgenciaEmergenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSugeridaInternacao {
            get {
                return this.dataSugeridaInternacaoField;
            }
            set {
                this.dataSugeridaInternacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataSugeridaInternacaoSpecified {
            get {
                return this.dataSugeridaInternacaoFieldSpecified;
            }
            set {
                this.dataSugeridaInternacaoFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoDaldarenSolicitante {
            get {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
        
        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
            }
        }
        
        public st_simNao idAnexo {
            get {
                return this.idAnexoField;
            }
            set {
                this.idAnexoField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nrIdade {
            get {
                return this.nrIdadeField;
            }
            set {
                this.nrIdadeField = value;
            }
        }

        public st_tpInternacao tpInternacao {
            get {
                return this.tpInternacaoField;
            }
            set {
                this.tpInternacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpInternacaoSpecified {
            get {
                return this.tpInternacaoFieldSpecified;
            }
            set {
                this.tpInternacaoFieldSpecified = value;
            }
        }

        public ct_ordemServicoConselhoProfissional conselhoProfissional {
            get {
                return this.conselhoProfissionalField;
            }
            set {
                this.conselhoProfissionalField = value;
            }
        }
        
        public st_idAcidente idAcidente {
            get {
                return this.idAcidenteField;
            }
            set {
                this.idAcidenteField = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        public string nrVerTiss {
            get {
                return this.nrVerTissField;
            }
            set {
                this.nrVerTissField = value;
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
        
        public string indicacaoClinica {
            get {
                return this.indicacaoClinicaField;
            }
            set {
                this.indicacaoClinicaField = value;
            }
        }
        
        public st_simNao idLiminar {
            get {
                return this.idLiminarField;
            }
            set {
                this.idLiminarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cdIBGE {
            get {
                return this.cdIBGEField;
            }
            set {
                this.cdIBGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("servicoAutorizado", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoAutorizado {
            get {
                return this.blocoServicoAutorizadoField;
            }
            set {
                this.blocoServicoAutorizadoField = value;
            }
        }
        
        public ct_dadosAnexoOPME dadosAnexoOPME {
            get {
                return this.dadosAnexoOPMEField;
            }
            set {
                this.dadosAnexoOPMEField = value;
            }
        }
        
        public ct_dadosAnexoQuimio dadosAnexoQuimio {
            get {
                return this.dadosAnexoQuimioField;
            }
            set {
                this.dadosAnexoQuimioField = value;
            }
        }
        
        public ct_dadosAnexoRadio dadosAnexoRadio {
            get {
                return this.dadosAnexoRadioField;
            }
            set {
                this.dadosAnexoRadioField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_pedidoServico {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_dadosAnexoOPME {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_identificacaoProfissionalSolic {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_dadosAnexoQuimio {
        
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
}
