namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.LoteGuias {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_procedimentoDados {
        private dm_tabela codigoTabelaField;
        
        private string codigoProcedimentoField;
        
        private string descricaoProcedimentoField;
        
        public dm_tabela codigoTabela {
            get {
                return this.codigoTabelaField;
            }
            set {
                this.codigoTabelaField = value;
            }
        }
        
        public string codigoProcedimento {
            get {
                return this.codigoProcedimentoField;
            }
            set {
                this.codigoProcedimentoField = value;
            }
        }
        
        public string descricaoProcedimento {
            get {
                return this.descricaoProcedimentoField;
            }
            set {
                this.descricaoProcedimentoField = value;
            }
        }
    }
}
