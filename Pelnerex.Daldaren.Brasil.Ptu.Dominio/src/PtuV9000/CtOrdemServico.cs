namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_ordemServico
    {

        private ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private string numeroTransacaoDaldarenSolicitanteField;

        private string codigoDaldarenSolicitanteField;

        private ct_identificacaoPrestadorSolicit prestadorSolicitanteField;

        private ct_identificacaoPrestadorExecutComp prestadorExecutanteField;

        private string codigoCIDField;

        private st_simNao idUrgenciaEmergenciaField;

        private System.DateTime dataSugeridaInternacaoField;

        private bool dataSugeridaInternacaoFieldSpecified;


        private System.DateTime dataValidadeAutorizacaoField;

        private st_simNao idRNField;

        private st_tpInternacao tpInternacaoField;

        private bool tpInternacaoFieldSpecified;

        private st_tpSexo tpSexoField;

        private bool tpSexoFieldSpecified;

        private string nrIdadeField;

        private string numeroVersaoPTUField;

        private string observacaoField;

        private string indicacaoClinicaField;

        private st_simNao idLiminarField;

        private string cdIBGEField;

        private string nrVerTissField;

        private st_tpguia tipoGuiaField;

        private st_tpCobertura idCoberturaEspecialField;

        private bool idCoberturaEspecialFieldSpecified;

        private st_saudeOcupacional saudeOcupacionalField;

        private bool saudeOcupacionalFieldSpecified;

        private ct_pedidoServico[] blocoServicoAutorizadoField;

        private ct_dadosAnexoOPME dadosAnexoOPMEField;

        private ct_dadosAnexoQuimio dadosAnexoQuimioField;

        private ct_dadosAnexoRadio dadosAnexoRadioField;

        /// <remarks/>
        public ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiario
        {
            get
            {
                return this.identificacaoBeneficiarioField;
            }
            set
            {
                this.identificacaoBeneficiarioField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario
        {
            get
            {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set
            {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoDaldarenSolicitante
        {
            get
            {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set
            {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string codigoDaldarenSolicitante
        {
            get
            {
                return this.codigoDaldarenSolicitanteField;
            }
            set
            {
                this.codigoDaldarenSolicitanteField = value;
            }
        }

        /// <remarks/>
        public ct_identificacaoPrestadorSolicit prestadorSolicitante
        {
            get
            {
                return this.prestadorSolicitanteField;
            }
            set
            {
                this.prestadorSolicitanteField = value;
            }
        }

        /// <remarks/>
        public ct_identificacaoPrestadorExecutComp prestadorExecutante
        {
            get
            {
                return this.prestadorExecutanteField;
            }
            set
            {
                this.prestadorExecutanteField = value;
            }
        }

        /// <remarks/>
        public string codigoCID
        {
            get
            {
                return this.codigoCIDField;
            }
            set
            {
                this.codigoCIDField = value;
            }
        }

        /// <remarks/>
        public st_simNao idUrgenciaEmergencia
        {
            get
            {
                return this.idUrgenciaEmergenciaField;
            }
            set
            {
                this.idUrgenciaEmergenciaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dataSugeridaInternacao
        {
            get
            {
                return this.dataSugeridaInternacaoField;
            }
            set
            {
                this.dataSugeridaInternacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataSugeridaInternacaoSpecified
        {
            get
            {
                return this.dataSugeridaInternacaoFieldSpecified;
            }
            set
            {
                this.dataSugeridaInternacaoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dataValidadeAutorizacao
        {
            get
            {
                return this.dataValidadeAutorizacaoField;
            }
            set
            {
                this.dataValidadeAutorizacaoField = value;
            }
        }

        /// <remarks/>
        public st_simNao idRN
        {
            get
            {
                return this.idRNField;
            }
            set
            {
                this.idRNField = value;
            }
        }

        /// <remarks/>
        public st_tpInternacao tpInternacao
        {
            get
            {
                return this.tpInternacaoField;
            }
            set
            {
                this.tpInternacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpInternacaoSpecified
        {
            get
            {
                return this.tpInternacaoFieldSpecified;
            }
            set
            {
                this.tpInternacaoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public st_tpSexo tpSexo
        {
            get
            {
                return this.tpSexoField;
            }
            set
            {
                this.tpSexoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpSexoSpecified
        {
            get
            {
                return this.tpSexoFieldSpecified;
            }
            set
            {
                this.tpSexoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string nrIdade
        {
            get
            {
                return this.nrIdadeField;
            }
            set
            {
                this.nrIdadeField = value;
            }
        }

        /// <remarks/>
        public string numeroVersaoPTU
        {
            get
            {
                return this.numeroVersaoPTUField;
            }
            set
            {
                this.numeroVersaoPTUField = value;
            }
        }

        /// <remarks/>
        public string observacao
        {
            get
            {
                return this.observacaoField;
            }
            set
            {
                this.observacaoField = value;
            }
        }

        /// <remarks/>
        public string indicacaoClinica
        {
            get
            {
                return this.indicacaoClinicaField;
            }
            set
            {
                this.indicacaoClinicaField = value;
            }
        }

        /// <remarks/>
        public st_simNao idLiminar
        {
            get
            {
                return this.idLiminarField;
            }
            set
            {
                this.idLiminarField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string cdIBGE
        {
            get
            {
                return this.cdIBGEField;
            }
            set
            {
                this.cdIBGEField = value;
            }
        }

        /// <remarks/>
        public string nrVerTiss
        {
            get
            {
                return this.nrVerTissField;
            }
            set
            {
                this.nrVerTissField = value;
            }
        }

        /// <remarks/>
        public st_tpguia tipoGuia
        {
            get
            {
                return this.tipoGuiaField;
            }
            set
            {
                this.tipoGuiaField = value;
            }
        }

        /// <remarks/>
        public st_tpCobertura idCoberturaEspecial
        {
            get
            {
                return this.idCoberturaEspecialField;
            }
            set
            {
                this.idCoberturaEspecialField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idCoberturaEspecialSpecified
        {
            get
            {
                return this.idCoberturaEspecialFieldSpecified;
            }
            set
            {
                this.idCoberturaEspecialFieldSpecified = value;
            }
        }

        /// <remarks/>
        public st_saudeOcupacional saudeOcupacional
        {
            get
            {
                return this.saudeOcupacionalField;
            }
            set
            {
                this.saudeOcupacionalField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saudeOcupacionalSpecified
        {
            get
            {
                return this.saudeOcupacionalFieldSpecified;
            }
            set
            {
                this.saudeOcupacionalFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("servicoAutorizado", IsNullable = false)]
        public ct_pedidoServico[] blocoServicoAutorizado
        {
            get
            {
                return this.blocoServicoAutorizadoField;
            }
            set
            {
                this.blocoServicoAutorizadoField = value;
            }
        }

        /// <remarks/>
        public ct_dadosAnexoOPME dadosAnexoOPME
        {
            get
            {
                return this.dadosAnexoOPMEField;
            }
            set
            {
                this.dadosAnexoOPMEField = value;
            }
        }

        /// <remarks/>
        public ct_dadosAnexoQuimio dadosAnexoQuimio
        {
            get
            {
                return this.dadosAnexoQuimioField;
            }
            set
            {
                this.dadosAnexoQuimioField = value;
            }
        }

        /// <remarks/>
        public ct_dadosAnexoRadio dadosAnexoRadio
        {
            get
            {
                return this.dadosAnexoRadioField;
            }
            set
            {
                this.dadosAnexoRadioField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_ordemServicoIdentificacaoBeneficiario : ct_identificacaoBeneficiario
    {

        private string nomeBeneficiarioField;

        private string nomeSocialField;

        /// <remarks/>
        public string nomeBeneficiario
        {
            get
            {
                return this.nomeBeneficiarioField;
            }
            set
            {
                this.nomeBeneficiarioField = value;
            }
        }

        /// <remarks/>
        public string nomeSocial
        {
            get
            {
                return this.nomeSocialField;
            }
            set
            {
                this.nomeSocialField = value;
            }
        }
    }
}
