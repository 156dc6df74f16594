namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.LoteGuias {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_procedimentoExecutadoOdontoDenteRegiao {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("codDente", typeof(dm_dente))]
        [System.Xml.Serialization.XmlElementAttribute("codRegiao", typeof(dm_regiao))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
