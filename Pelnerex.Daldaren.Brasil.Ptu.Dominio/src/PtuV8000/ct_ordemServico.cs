namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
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
        
        private string numeroVersaoPTUField;
        
        private string nrVerTissField;
        
        private st_tpguia tipoGuiaField;
        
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
        
        public ct_ordemServicoConselhoProfissional conselhoProfissional {
            get {
                return this.conselhoProfissionalField;
            }
            set {
                this.conselhoProfissionalField = value;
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
        
        public st_tpguia tipoGuia {
            get {
                return this.tipoGuiaField;
            }
            set {
                this.tipoGuiaField = value;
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
}
