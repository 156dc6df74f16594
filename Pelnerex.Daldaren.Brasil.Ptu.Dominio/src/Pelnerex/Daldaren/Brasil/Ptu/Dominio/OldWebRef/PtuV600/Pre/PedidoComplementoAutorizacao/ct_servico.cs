namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_servico {
        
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
}
