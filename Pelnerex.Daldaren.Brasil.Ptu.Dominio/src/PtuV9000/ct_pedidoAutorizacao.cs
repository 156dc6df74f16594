namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_pedidoAutorizacao
    {

        private string numeroTransacaoPrestadoraField;

        private ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private string codigoCIDField;

        private ct_identificacaoPrestadorSolicit prestadorSolicitanteField;

        private ct_identificacaoPrestadorExecut prestadorExecutanteField;

        private st_simNao idUrgenciaEmergenciaField;

        private System.DateTime dataAtendimentoField;

        private bool dataAtendimentoFieldSpecified;

        private string numeroVersaoPTUField;

        private st_simNao idRNField;

        private st_tpInternacao tpInternacaoField;

        private bool tpInternacaoFieldSpecified;

        private string cdDaldarenAtendField;

        private System.DateTime dataSugeridaInternacaoField;

        private bool dataSugeridaInternacaoFieldSpecified;

        private string nrIdentOrdemServicoField;

        private string nrVerTissField;

        private string observacaoField;

        private string indicacaoClinicaField;

        private st_simNao idLiminarField;

        private string cdIBGEField;

        private string protocoloAtendimentoField;

        private string tokenField;

        private st_tpetapaAutoriz tipoEtapaAutorizacaoField;

        private System.DateTime dataSolicitacaoField;

        private st_tpguia tipoGuiaField;

        private st_tpAcomodacao tpAcomodacaoField;

        private string complementar1Field;

        private string complementar2Field;

        private string IndicadorRecursoProprioField;

        private st_tpCobertura idCoberturaEspecialField;

        private bool idCoberturaEspecialFieldSpecified;

        private st_saudeOcupacional saudeOcupacionalField;

        private bool saudeOcupacionalFieldSpecified;

        private ct_pedidoServico[] blocoServicoPedidoField;

        private ct_dadosAnexoOPME dadosAnexoOPMEField;

        private ct_dadosAnexoQuimio dadosAnexoQuimioField;

        private ct_dadosAnexoRadio dadosAnexoRadioField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoPrestadora
        {
            get
            {
                return this.numeroTransacaoPrestadoraField;
            }
            set
            {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

        /// <remarks/>
        public ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario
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
        public ct_identificacaoPrestadorExecut prestadorExecutante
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
        public System.DateTime dataAtendimento
        {
            get
            {
                return this.dataAtendimentoField;
            }
            set
            {
                this.dataAtendimentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataAtendimentoSpecified
        {
            get
            {
                return this.dataAtendimentoFieldSpecified;
            }
            set
            {
                this.dataAtendimentoFieldSpecified = value;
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
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string cdDaldarenAtend
        {
            get
            {
                return this.cdDaldarenAtendField;
            }
            set
            {
                this.cdDaldarenAtendField = value;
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
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string nrIdentOrdemServico
        {
            get
            {
                return this.nrIdentOrdemServicoField;
            }
            set
            {
                this.nrIdentOrdemServicoField = value;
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
        public string protocoloAtendimento
        {
            get
            {
                return this.protocoloAtendimentoField;
            }
            set
            {
                this.protocoloAtendimentoField = value;
            }
        }

        /// <remarks/>
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }

        /// <remarks/>
        public st_tpetapaAutoriz tipoEtapaAutorizacao
        {
            get
            {
                return this.tipoEtapaAutorizacaoField;
            }
            set
            {
                this.tipoEtapaAutorizacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dataSolicitacao
        {
            get
            {
                return this.dataSolicitacaoField;
            }
            set
            {
                this.dataSolicitacaoField = value;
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
        public st_tpAcomodacao tpAcomodacao
        {
            get
            {
                return this.tpAcomodacaoField;
            }
            set
            {
                this.tpAcomodacaoField = value;
            }
        }

        /// <remarks/>
        public string complementar1
        {
            get
            {
                return this.complementar1Field;
            }
            set
            {
                this.complementar1Field = value;
            }
        }

        /// <remarks/>
        public string complementar2
        {
            get
            {
                return this.complementar2Field;
            }
            set
            {
                this.complementar2Field = value;
            }
        }

        /// <remarks/>
        public string IndicadorRecursoProprio
        {
            get
            {
                return this.IndicadorRecursoProprioField;
            }
            set
            {
                this.IndicadorRecursoProprioField = value;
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
        [System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable = false)]
        public ct_pedidoServico[] blocoServicoPedido
        {
            get
            {
                return this.blocoServicoPedidoField;
            }
            set
            {
                this.blocoServicoPedidoField = value;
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
}
