namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_identificacaoBeneficiario
    {
        
        private string codigoDaldarenField;
        
        private string codigoIdentificacaoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren
        {
            get
            {
                return this.codigoDaldarenField;
            }
            set
            {
                this.codigoDaldarenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoIdentificacao
        {
            get
            {
                return this.codigoIdentificacaoField;
            }
            set
            {
                this.codigoIdentificacaoField = value;
            }
        }
    }
}
