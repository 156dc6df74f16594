namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico : ct_respostaPedidoServico {
        
        private st_idAutoriz indicaAutorizacaoField;
        
        /// <remarks/>
        public st_idAutoriz indicaAutorizacao {
            get {
                return this.indicaAutorizacaoField;
            }
            set {
                this.indicaAutorizacaoField = value;
            }
        }
    }
}
