using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Properties;
using System.Xml.Serialization;

// Este código foi gerado por uma ferramenta.
//     Versão de Tempo de Execução: 4.0.30319.42000
//
//     As alterações feitas neste arquivo podem provocar comportamento incorreto e serão perdidas se
//     o código for gerado novamente.

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoAutorizacao {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PedidoAutorizacaoBinding", Namespace="http://ptu.daldaren.coop.br/pedidoautorizacao/webservices/V60_00")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_respostaPedidoServico))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ct_identificacaoBeneficiario))]
    public class PedidoAutorizacao : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PedidoAutorizacaoOperationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public PedidoAutorizacao() {
            this.Url = Settings.Default.Pelnerex_Daldaren_Brasil_Ptu_Dominio_WebRef_PtuV600_Pre_PedidoAutorizacao_PedidoAutorizacao;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event PedidoAutorizacaoOperationCompletedEventHandler PedidoAutorizacaoOperationCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("respostaPedidoAutorizacaoWS", Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
        public respostaPedidoAutorizacaoWS PedidoAutorizacaoOperation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")] pedidoAutorizacaoWS pedidoAutorizacaoWS) {
            object[] results = this.Invoke("PedidoAutorizacaoOperation", new object[] {
                        pedidoAutorizacaoWS});
            return ((respostaPedidoAutorizacaoWS)(results[0]));
        }
        
        public void PedidoAutorizacaoOperationAsync(pedidoAutorizacaoWS pedidoAutorizacaoWS) {
            this.PedidoAutorizacaoOperationAsync(pedidoAutorizacaoWS, null);
        }
        
        public void PedidoAutorizacaoOperationAsync(pedidoAutorizacaoWS pedidoAutorizacaoWS, object userState) {
            if ((this.PedidoAutorizacaoOperationOperationCompleted == null)) {
                this.PedidoAutorizacaoOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPedidoAutorizacaoOperationOperationCompleted);
            }
            this.InvokeAsync("PedidoAutorizacaoOperation", new object[] {
                        pedidoAutorizacaoWS}, this.PedidoAutorizacaoOperationOperationCompleted, userState);
        }
        
        private void OnPedidoAutorizacaoOperationOperationCompleted(object arg) {
            if ((this.PedidoAutorizacaoOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PedidoAutorizacaoOperationCompleted(this, new PedidoAutorizacaoOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class pedidoAutorizacaoWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_pedidoAutorizacao pedidoAutorizacaoField;
        
        private string hashField;
        
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        public ct_pedidoAutorizacao pedidoAutorizacao {
            get {
                return this.pedidoAutorizacaoField;
            }
            set {
                this.pedidoAutorizacaoField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
    }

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
        
        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }
        
        public st_tpCliente tipoCliente {
            get {
                return this.tipoClienteField;
            }
            set {
                this.tipoClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenPrestadora {
            get {
                return this.codigoDaldarenPrestadoraField;
            }
            set {
                this.codigoDaldarenPrestadoraField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_respostaPedidoServico {
        
        private ct_respostaPedidoServicoServico servicoField;
        
        private decimal quantidadeAutorizadaField;
        
        private bool quantidadeAutorizadaFieldSpecified;
        
        private ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificasField;
        
        public ct_respostaPedidoServicoServico servico {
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
        
        public ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificas {
            get {
                return this.mensagensEspecificasField;
            }
            set {
                this.mensagensEspecificasField = value;
            }
        }
    }
}
