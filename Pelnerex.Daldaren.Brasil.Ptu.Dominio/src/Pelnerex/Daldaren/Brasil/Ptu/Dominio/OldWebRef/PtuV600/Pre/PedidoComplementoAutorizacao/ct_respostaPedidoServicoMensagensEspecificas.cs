namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_respostaPedidoServicoMensagensEspecificas {
        
        private st_cdMensEspec[] mensagemField;
        
        private string descricaoMensagemEspecField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mensagem")]
        public st_cdMensEspec[] mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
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
}
