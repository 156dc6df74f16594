namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoInsistencia {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_pedidoInsistencia
    {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private st_versaoPTU numeroVersaoPTUField;
        
        private string mensagemLivreField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario
        {
            get
            {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set
            {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public st_versaoPTU numeroVersaoPTU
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
        public string mensagemLivre
        {
            get
            {
                return this.mensagemLivreField;
            }
            set
            {
                this.mensagemLivreField = value;
            }
        }
    }
}
