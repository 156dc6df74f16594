#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.OrdemServico {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OrdemServicoBinding", Namespace="http://ptu.daldaren.coop.br/ordemservico/webservices/V60_00")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_conselhoProfissional))]
    public class OrdemServico : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback OrdemServicoOperationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public OrdemServico() {
            this.Url = global::Pelnerex.Daldaren.Brasil.Ptu.Dominio.Properties.Settings.Default.Pelnerex_Daldaren_Brasil_Ptu_Dominio_WebRef_PtuV600_Pre_OrdemServico_OrdemServico;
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
        public event OrdemServicoOperationCompletedEventHandler OrdemServicoOperationCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaOrdemServicoWS", Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
        public respostaOrdemServicoWS OrdemServicoOperation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")] ordemServicoWS ordemServicoWS) {
            object[] results = this.Invoke("OrdemServicoOperation", new object[] {
                        ordemServicoWS});
            return ((respostaOrdemServicoWS)(results[0]));
        }
        
        /// <remarks/>
        public void OrdemServicoOperationAsync(ordemServicoWS ordemServicoWS) {
            this.OrdemServicoOperationAsync(ordemServicoWS, null);
        }
        
        /// <remarks/>
        public void OrdemServicoOperationAsync(ordemServicoWS ordemServicoWS, object userState) {
            if ((this.OrdemServicoOperationOperationCompleted == null)) {
                this.OrdemServicoOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOrdemServicoOperationOperationCompleted);
            }
            this.InvokeAsync("OrdemServicoOperation", new object[] {
                        ordemServicoWS}, this.OrdemServicoOperationOperationCompleted, userState);
        }
        
        private void OnOrdemServicoOperationOperationCompleted(object arg) {
            if ((this.OrdemServicoOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OrdemServicoOperationCompleted(this, new OrdemServicoOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_cabecalhoTransacao {
        
        private st_cdTrans codigoTransacaoField;
        
        private st_tpCliente tipoClienteField;
        
        private string codigoDaldarenPrestadoraField;
        
        private string codigoDaldarenOrigemBeneficiarioField;
        
        /// <remarks/>
        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public st_tpCliente tipoCliente {
            get {
                return this.tipoClienteField;
            }
            set {
                this.tipoClienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenPrestadora {
            get {
                return this.codigoDaldarenPrestadoraField;
            }
            set {
                this.codigoDaldarenPrestadoraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigemBeneficiario {
            get {
                return this.codigoDaldarenOrigemBeneficiarioField;
            }
            set {
                this.codigoDaldarenOrigemBeneficiarioField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_servicoAceito {
        
        private ct_servico servicoField;
        
        private decimal quantidadeAutorizadaField;
        
        private bool quantidadeAutorizadaFieldSpecified;
        
        private st_idStatusOS idStatusField;
        
        private st_cdMensEspec[] mensagensErroField;
        
        private string descricaoMensagemEspecField;
        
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
        public decimal quantidadeAutorizada {
            get {
                return this.quantidadeAutorizadaField;
            }
            set {
                this.quantidadeAutorizadaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantidadeAutorizadaSpecified {
            get {
                return this.quantidadeAutorizadaFieldSpecified;
            }
            set {
                this.quantidadeAutorizadaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_idStatusOS idStatus {
            get {
                return this.idStatusField;
            }
            set {
                this.idStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("codMensagemErro", IsNullable=false)]
        public st_cdMensEspec[] mensagensErro {
            get {
                return this.mensagensErroField;
            }
            set {
                this.mensagensErroField = value;
            }
        }
        
        /// <remarks/>
        public string descricaoMensagemEspec {
            get {
                return this.descricaoMensagemEspecField;
            }
            set {
                this.descricaoMensagemEspecField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_servico {
        
        private string sqitemField;
        
        private st_tpTabela tipoTabelaField;
        
        private string codigoServicoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string sqitem {
            get {
                return this.sqitemField;
            }
            set {
                this.sqitemField = value;
            }
        }
        
        /// <remarks/>
        public st_tpTabela tipoTabela {
            get {
                return this.tipoTabelaField;
            }
            set {
                this.tipoTabelaField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_respostaOrdemServico {
        
        private string numeroTransacaoDaldarenSolicitanteField;
        
        private string codigoDaldarenSolicitanteField;
        
        private string numeroTransacaoPrestadoraField;
        
        private ct_identificacaoBeneficiario identificacaoBeneficiarioField;
        
        private string nomePrestadorField;
        
        private st_versaoPTU numeroVersaoPTUField;
        
        private string observacaoField;
        
        private ct_servicoAceito[] blocoServicoAceitoField;
        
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
        public ct_identificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string nomePrestador {
            get {
                return this.nomePrestadorField;
            }
            set {
                this.nomePrestadorField = value;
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
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_identificacaoBeneficiario {
        
        private string codigoDaldarenField;
        
        private string codigoIdentificacaoField;
        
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
        public string codigoIdentificacao {
            get {
                return this.codigoIdentificacaoField;
            }
            set {
                this.codigoIdentificacaoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_dadosAnexoRadio {
        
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
        public string dsRadio {
            get {
                return this.dsRadioField;
            }
            set {
                this.dsRadioField = value;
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
        public st_cdDiagImg cdDiagImg {
            get {
                return this.cdDiagImgField;
            }
            set {
                this.cdDiagImgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdDiagImgSpecified {
            get {
                return this.cdDiagImgFieldSpecified;
            }
            set {
                this.cdDiagImgFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtCampos {
            get {
                return this.qtCamposField;
            }
            set {
                this.qtCamposField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseDia {
            get {
                return this.qtDoseDiaField;
            }
            set {
                this.qtDoseDiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseTotal {
            get {
                return this.qtDoseTotalField;
            }
            set {
                this.qtDoseTotalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasTratamento {
            get {
                return this.qtDiasTratamentoField;
            }
            set {
                this.qtDiasTratamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtPrevAdmin {
            get {
                return this.dtPrevAdminField;
            }
            set {
                this.dtPrevAdminField = value;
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
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtQuimio {
            get {
                return this.dtQuimioField;
            }
            set {
                this.dtQuimioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtQuimioSpecified {
            get {
                return this.dtQuimioFieldSpecified;
            }
            set {
                this.dtQuimioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteRadio {
            get {
                return this.profissionalSolicitanteRadioField;
            }
            set {
                this.profissionalSolicitanteRadioField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_identificacaoProfissionalSolic {
        
        private string nomeProfissionalField;
        
        private string numeroTelefoneField;
        
        private string enderecoEmailField;
        
        /// <remarks/>
        public string nomeProfissional {
            get {
                return this.nomeProfissionalField;
            }
            set {
                this.nomeProfissionalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTelefone {
            get {
                return this.numeroTelefoneField;
            }
            set {
                this.numeroTelefoneField = value;
            }
        }
        
        /// <remarks/>
        public string enderecoEmail {
            get {
                return this.enderecoEmailField;
            }
            set {
                this.enderecoEmailField = value;
            }
        }
    }
}

#pragma warning restore 1591
