#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoAutorizacao {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_pedidoAutorizacao {
        
        private string numeroTransacaoPrestadoraField;
        
        private ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        private string codigoCIDField;
        
        private st_tpRedeMIN tpRedeMINField;
        
        private ct_pedidoAutorizacaoPrestador prestadorField;
        
        private ct_identificacaoPrestador prestadorRequisitanteField;
        
        private st_cdEspec codigoEspecialidadeMedicaField;
        
        private bool codigoEspecialidadeMedicaFieldSpecified;
        
        private st_simNao idUrgenciaEmergenciaField;
        
        private System.DateTime dataAtendimentoField;
        
        private bool dataAtendimentoFieldSpecified;
        
        private st_versaoPTU numeroVersaoPTUField;
        
        private st_simNao idRNField;
        
        private st_tpInternacao tpInternacaoField;
        
        private bool tpInternacaoFieldSpecified;
        
        private st_idAcidente idAcidenteField;
        
        private string cdDaldarenAtendField;
        
        private st_simNao idAnexoField;
        
        private st_tpSexo tpSexoField;
        
        private bool tpSexoFieldSpecified;
        
        private string nrIdadeField;
        
        private System.DateTime dataSugeridaInternacaoField;
        
        private bool dataSugeridaInternacaoFieldSpecified;
        
        private st_simNao idOrdemServicoField;
        
        private bool idOrdemServicoFieldSpecified;
        
        private string nrIdentOrdemServicoField;
        
        private string nrVerTissField;
        
        private string observacaoField;
        
        private string indicacaoClinicaField;
        
        private st_simNao idLiminarField;
        
        private string cdIBGEField;
        
        private ct_pedidoServico[] blocoServicoPedidoField;
        
        private ct_dadosAnexoOPME dadosAnexoOPMEField;
        
        private ct_dadosAnexoQuimio dadosAnexoQuimioField;
        
        private ct_dadosAnexoRadio dadosAnexoRadioField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        /// <remarks/>
        public ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario {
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
        public st_tpRedeMIN tpRedeMIN {
            get {
                return this.tpRedeMINField;
            }
            set {
                this.tpRedeMINField = value;
            }
        }
        
        /// <remarks/>
        public ct_pedidoAutorizacaoPrestador prestador {
            get {
                return this.prestadorField;
            }
            set {
                this.prestadorField = value;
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
        public System.DateTime dataAtendimento {
            get {
                return this.dataAtendimentoField;
            }
            set {
                this.dataAtendimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataAtendimentoSpecified {
            get {
                return this.dataAtendimentoFieldSpecified;
            }
            set {
                this.dataAtendimentoFieldSpecified = value;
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
        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cdDaldarenAtend {
            get {
                return this.cdDaldarenAtendField;
            }
            set {
                this.cdDaldarenAtendField = value;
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
        public st_simNao idOrdemServico {
            get {
                return this.idOrdemServicoField;
            }
            set {
                this.idOrdemServicoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idOrdemServicoSpecified {
            get {
                return this.idOrdemServicoFieldSpecified;
            }
            set {
                this.idOrdemServicoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nrIdentOrdemServico {
            get {
                return this.nrIdentOrdemServicoField;
            }
            set {
                this.nrIdentOrdemServicoField = value;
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
        [System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoPedido {
            get {
                return this.blocoServicoPedidoField;
            }
            set {
                this.blocoServicoPedidoField = value;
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
    public class ct_pedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        private byte[] identificacaoBiometricaField;
        
        private string numeroViaCartaoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] identificacaoBiometrica {
            get {
                return this.identificacaoBiometricaField;
            }
            set {
                this.identificacaoBiometricaField = value;
            }
        }
        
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_pedidoAutorizacaoPrestador : ct_identificacaoPrestador {
        
        private string nomePrestadorField;
        
        /// <remarks/>
        public string nomePrestador {
            get {
                return this.nomePrestadorField;
            }
            set {
                this.nomePrestadorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class respostaPedidoAutorizacaoWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_respostaPedidoAutorizacao respostaPedidoAutorizacaoField;
        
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
        public ct_respostaPedidoAutorizacao respostaPedidoAutorizacao {
            get {
                return this.respostaPedidoAutorizacaoField;
            }
            set {
                this.respostaPedidoAutorizacaoField = value;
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

#pragma warning restore 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoAutorizacao {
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
    public class PedidoAutorizacaoOperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PedidoAutorizacaoOperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public respostaPedidoAutorizacaoWS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((respostaPedidoAutorizacaoWS)(this.results[0]));
            }
        }
    }
}
