namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_descontos {
        
        private dm_debitoCreditoIndicador indicadorField;
        
        private dm_debitoCreditoTipo tipoDebitoCreditoField;
        
        private string descricaoDbCrField;
        
        private decimal valorDbCrField;
        
        /// <remarks/>
        public dm_debitoCreditoIndicador indicador {
            get {
                return this.indicadorField;
            }
            set {
                this.indicadorField = value;
            }
        }
        
        /// <remarks/>
        public dm_debitoCreditoTipo tipoDebitoCredito {
            get {
                return this.tipoDebitoCreditoField;
            }
            set {
                this.tipoDebitoCreditoField = value;
            }
        }
        
        /// <remarks/>
        public string descricaoDbCr {
            get {
                return this.descricaoDbCrField;
            }
            set {
                this.descricaoDbCrField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorDbCr {
            get {
                return this.valorDbCrField;
            }
            set {
                this.valorDbCrField = value;
            }
        }
    }
}
