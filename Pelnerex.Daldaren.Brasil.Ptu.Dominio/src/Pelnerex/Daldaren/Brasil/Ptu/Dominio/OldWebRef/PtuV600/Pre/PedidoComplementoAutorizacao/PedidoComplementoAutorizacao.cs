namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PedidoComplementoAutorizacaoBinding", Namespace="http://ptu.daldaren.coop.br/pedidocomplementoautorizacao/webservices/V60_00")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_respostaPedidoServico))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_identificacaoBeneficiario))]
    public partial class PedidoComplementoAutorizacao : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PedidoComplementoAutorizacaoOperationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public PedidoComplementoAutorizacao() {
            this.Url = global::Pelnerex.Daldaren.Brasil.Ptu.Dominio.Properties.Settings.Default.Pelnerex_Daldaren_Brasil_Ptu_Dominio_WebRef_PtuV600_Pre_PedidoComplementoAutorizacao_PedidoComplementoAutorizacao;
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
        public event PedidoComplementoAutorizacaoOperationCompletedEventHandler PedidoComplementoAutorizacaoOperationCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaPedidoAutorizacaoWS", Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
        public respostaPedidoAutorizacaoWS PedidoComplementoAutorizacaoOperation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")] pedidoComplementoAutorizacaoWS pedidoComplementoAutorizacaoWS) {
            object[] results = this.Invoke("PedidoComplementoAutorizacaoOperation", new object[] {
                        pedidoComplementoAutorizacaoWS});
            return ((respostaPedidoAutorizacaoWS)(results[0]));
        }
        
        /// <remarks/>
        public void PedidoComplementoAutorizacaoOperationAsync(pedidoComplementoAutorizacaoWS pedidoComplementoAutorizacaoWS) {
            this.PedidoComplementoAutorizacaoOperationAsync(pedidoComplementoAutorizacaoWS, null);
        }
        
        /// <remarks/>
        public void PedidoComplementoAutorizacaoOperationAsync(pedidoComplementoAutorizacaoWS pedidoComplementoAutorizacaoWS, object userState) {
            if ((this.PedidoComplementoAutorizacaoOperationOperationCompleted == null)) {
                this.PedidoComplementoAutorizacaoOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPedidoComplementoAutorizacaoOperationOperationCompleted);
            }
            this.InvokeAsync("PedidoComplementoAutorizacaoOperation", new object[] {
                        pedidoComplementoAutorizacaoWS}, this.PedidoComplementoAutorizacaoOperationOperationCompleted, userState);
        }
        
        private void OnPedidoComplementoAutorizacaoOperationOperationCompleted(object arg) {
            if ((this.PedidoComplementoAutorizacaoOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PedidoComplementoAutorizacaoOperationCompleted(this, new PedidoComplementoAutorizacaoOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
