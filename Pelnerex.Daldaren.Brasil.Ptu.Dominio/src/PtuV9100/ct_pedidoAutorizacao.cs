namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_pedidoAutorizacao {
        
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

        private st_idAcidente idAcidenteField;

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

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        public ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario {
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
        
        public ct_identificacaoPrestadorSolicit prestadorSolicitante {
            get {
                return this.prestadorSolicitanteField;
            }
            set {
                this.prestadorSolicitanteField = value;
            }
        }
        
        public ct_identificacaoPrestadorExecut prestadorExecutante {
            get {
                return this.prestadorExecutanteField;
            }
            set {
                this.prestadorExecutanteField = value;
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
        public System.DateTime dataAtendimento {
            get {
                return this.dataAtendimentoField;
            }
            set {
                this.dataAtendimentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataAtendimentoSpecified {
            get {
                return this.dataAtendimentoFieldSpecified;
            }
            set {
                this.dataAtendimentoFieldSpecified = value;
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
        
        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cdDaldarenAtend {
            get {
                return this.cdDaldarenAtendField;
            }
            set {
                this.cdDaldarenAtendField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nrIdentOrdemServico {
            get {
                return this.nrIdentOrdemServicoField;
            }
            set {
                this.nrIdentOrdemServicoField = value;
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
        
        public string protocoloAtendimento {
            get {
                return this.protocoloAtendimentoField;
            }
            set {
                this.protocoloAtendimentoField = value;
            }
        }
        
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public st_tpetapaAutoriz tipoEtapaAutorizacao {
            get {
                return this.tipoEtapaAutorizacaoField;
            }
            set {
                this.tipoEtapaAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSolicitacao {
            get {
                return this.dataSolicitacaoField;
            }
            set {
                this.dataSolicitacaoField = value;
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
        
        public st_tpAcomodacao tpAcomodacao {
            get {
                return this.tpAcomodacaoField;
            }
            set {
                this.tpAcomodacaoField = value;
            }
        }
        
        public string complementar1 {
            get {
                return this.complementar1Field;
            }
            set {
                this.complementar1Field = value;
            }
        }
        
        public string complementar2 {
            get {
                return this.complementar2Field;
            }
            set {
                this.complementar2Field = value;
            }
        }
        
        public string IndicadorRecursoProprio {
            get {
                return this.IndicadorRecursoProprioField;
            }
            set {
                this.IndicadorRecursoProprioField = value;
            }
        }
        
        public st_tpCobertura idCoberturaEspecial {
            get {
                return this.idCoberturaEspecialField;
            }
            set {
                this.idCoberturaEspecialField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idCoberturaEspecialSpecified {
            get {
                return this.idCoberturaEspecialFieldSpecified;
            }
            set {
                this.idCoberturaEspecialFieldSpecified = value;
            }
        }
        
        public st_saudeOcupacional saudeOcupacional {
            get {
                return this.saudeOcupacionalField;
            }
            set {
                this.saudeOcupacionalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saudeOcupacionalSpecified {
            get {
                return this.saudeOcupacionalFieldSpecified;
            }
            set {
                this.saudeOcupacionalFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoPedido {
            get {
                return this.blocoServicoPedidoField;
            }
            set {
                this.blocoServicoPedidoField = value;
            }
        }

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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_pedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        private byte[] identificacaoBiometricaField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] identificacaoBiometrica {
            get {
                return this.identificacaoBiometricaField;
            }
            set {
                this.identificacaoBiometricaField = value;
            }
        }
    }
}
