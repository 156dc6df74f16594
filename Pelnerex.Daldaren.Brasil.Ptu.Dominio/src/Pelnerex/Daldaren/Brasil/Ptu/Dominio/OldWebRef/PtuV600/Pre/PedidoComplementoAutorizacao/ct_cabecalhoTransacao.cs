namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_cabecalhoTransacao
    {
        
        private st_cdTrans codigoTransacaoField;
        
        private st_tpCliente tipoClienteField;
        
        private string codigoDaldarenPrestadoraField;
        
        private string codigoDaldarenOrigemBeneficiarioField;
        
        /// <remarks/>
        public st_cdTrans codigoTransacao
        {
            get
            {
                return this.codigoTransacaoField;
            }
            set
            {
                this.codigoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public st_tpCliente tipoCliente
        {
            get
            {
                return this.tipoClienteField;
            }
            set
            {
                this.tipoClienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenPrestadora
        {
            get
            {
                return this.codigoDaldarenPrestadoraField;
            }
            set
            {
                this.codigoDaldarenPrestadoraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigemBeneficiario
        {
            get
            {
                return this.codigoDaldarenOrigemBeneficiarioField;
            }
            set
            {
                this.codigoDaldarenOrigemBeneficiarioField = value;
            }
        }
    }
}
