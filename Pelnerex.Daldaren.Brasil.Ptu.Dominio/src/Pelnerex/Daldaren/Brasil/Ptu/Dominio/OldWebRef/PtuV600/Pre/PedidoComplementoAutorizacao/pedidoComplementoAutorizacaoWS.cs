namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class pedidoComplementoAutorizacaoWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_pedidoComplementoAutorizacao pedidoComplementoAutorizacaoField;
        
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
        public ct_pedidoComplementoAutorizacao pedidoComplementoAutorizacao {
            get {
                return this.pedidoComplementoAutorizacaoField;
            }
            set {
                this.pedidoComplementoAutorizacaoField = value;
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
