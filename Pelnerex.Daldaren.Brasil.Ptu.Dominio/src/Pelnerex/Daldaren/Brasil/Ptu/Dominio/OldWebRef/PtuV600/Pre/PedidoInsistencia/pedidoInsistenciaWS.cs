namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoInsistencia {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class pedidoInsistenciaWS
    {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_pedidoInsistencia pedidoInsistenciaField;
        
        private string hashField;
        
        /// <remarks/>
        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public ct_pedidoInsistencia pedidoInsistencia
        {
            get
            {
                return this.pedidoInsistenciaField;
            }
            set
            {
                this.pedidoInsistenciaField = value;
            }
        }
        
        /// <remarks/>
        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }
}
