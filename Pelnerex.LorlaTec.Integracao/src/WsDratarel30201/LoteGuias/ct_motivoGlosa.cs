namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.LoteGuias {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_motivoGlosa {
        private dm_tipoGlosa codigoGlosaField;
        
        private string descricaoGlosaField;
        
        public dm_tipoGlosa codigoGlosa {
            get {
                return this.codigoGlosaField;
            }
            set {
                this.codigoGlosaField = value;
            }
        }
        
        public string descricaoGlosa {
            get {
                return this.descricaoGlosaField;
            }
            set {
                this.descricaoGlosaField = value;
            }
        }
    }
}
