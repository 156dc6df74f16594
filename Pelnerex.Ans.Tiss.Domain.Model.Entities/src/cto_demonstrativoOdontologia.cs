namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologia {
        
        private cto_demonstrativoOdontologiaCabecalhoDemonstrativoOdonto cabecalhoDemonstrativoOdontoField;
        
        private cto_demonstrativoOdontologiaDadosPrestador dadosPrestadorField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorData[] dadosPagamentoPorDataField;
        
        private cto_demonstrativoOdontologiaTotaisBrutoDemonstrativo totaisBrutoDemonstrativoField;
        
        private ct_descontos[] debCredDemonstrativoField;
        
        private decimal totalDebitosDemonstativoField;
        
        private decimal totalCreditosDemonstrativoField;

        private decimal valorRecebidoDemonstrativoField;

        private string observacaoField;
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaCabecalhoDemonstrativoOdonto cabecalhoDemonstrativoOdonto {
            get {
                return this.cabecalhoDemonstrativoOdontoField;
            }
            set {
                this.cabecalhoDemonstrativoOdontoField = value;
            }
        }
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaDadosPrestador dadosPrestador {
            get {
                return this.dadosPrestadorField;
            }
            set {
                this.dadosPrestadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dadosPagamentoPorData")]
        public cto_demonstrativoOdontologiaDadosPagamentoPorData[] dadosPagamentoPorData {
            get {
                return this.dadosPagamentoPorDataField;
            }
            set {
                this.dadosPagamentoPorDataField = value;
            }
        }
        
        /// <remarks/>
        public cto_demonstrativoOdontologiaTotaisBrutoDemonstrativo totaisBrutoDemonstrativo {
            get {
                return this.totaisBrutoDemonstrativoField;
            }
            set {
                this.totaisBrutoDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("descontos", IsNullable=false)]
        public ct_descontos[] debCredDemonstrativo {
            get {
                return this.debCredDemonstrativoField;
            }
            set {
                this.debCredDemonstrativoField = value;
            }
        }
        
        /// <remarks/>
        public decimal totalDebitosDemonstativo {
            get {
                return this.totalDebitosDemonstativoField;
            }
            set {
                this.totalDebitosDemonstativoField = value;
            }
        }
        
        /// <remarks/>
        public decimal totalCreditosDemonstrativo {
            get {
                return this.totalCreditosDemonstrativoField;
            }
            set {
                this.totalCreditosDemonstrativoField = value;
            }
        }

        /// <remarks/>
        public decimal valorRecebidoDemonstrativo {
            get {
                return this.valorRecebidoDemonstrativoField;
            }
            set {
                this.valorRecebidoDemonstrativoField = value;
            }
        }

        /// <remarks/>
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
    }
}
