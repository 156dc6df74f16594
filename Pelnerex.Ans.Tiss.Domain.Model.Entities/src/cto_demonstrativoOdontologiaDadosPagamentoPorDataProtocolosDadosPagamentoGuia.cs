namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosDadosPagamentoGuia {
        
        private string numeroGuiaPrestadorField;
        
        private string numeroGuiaOperadoraField;
        
        private dm_simNao recursoField;
        
        private string nomeExecutanteField;
        
        private string carteiraBeneficiarioField;
        
        private string nomeBeneficiarioField;
        
        private cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosDadosPagamentoGuiaDadosPagamento[] dadosPagamentoField;
        
        private string observacaoGuiaField;
        
        private decimal valorTotalInformadoGuiaField;
        
        private decimal valorTotalProcessadoGuiaField;
        
        private decimal valorTotalGlosaGuiaField;
        
        private decimal valorTotalFranquiaGuiaField;
        
        private decimal valorTotalLiberadoGuiaField;
        
        /// <remarks/>
        public string numeroGuiaPrestador {
            get {
                return this.numeroGuiaPrestadorField;
            }
            set {
                this.numeroGuiaPrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaOperadora {
            get {
                return this.numeroGuiaOperadoraField;
            }
            set {
                this.numeroGuiaOperadoraField = value;
            }
        }
        
        /// <remarks/>
        public dm_simNao recurso {
            get {
                return this.recursoField;
            }
            set {
                this.recursoField = value;
            }
        }
        
        /// <remarks/>
        public string nomeExecutante {
            get {
                return this.nomeExecutanteField;
            }
            set {
                this.nomeExecutanteField = value;
            }
        }
        
        /// <remarks/>
        public string carteiraBeneficiario {
            get {
                return this.carteiraBeneficiarioField;
            }
            set {
                this.carteiraBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dadosPagamento")]
        public cto_demonstrativoOdontologiaDadosPagamentoPorDataProtocolosDadosPagamentoGuiaDadosPagamento[] dadosPagamento {
            get {
                return this.dadosPagamentoField;
            }
            set {
                this.dadosPagamentoField = value;
            }
        }
        
        /// <remarks/>
        public string observacaoGuia {
            get {
                return this.observacaoGuiaField;
            }
            set {
                this.observacaoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalInformadoGuia {
            get {
                return this.valorTotalInformadoGuiaField;
            }
            set {
                this.valorTotalInformadoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalProcessadoGuia {
            get {
                return this.valorTotalProcessadoGuiaField;
            }
            set {
                this.valorTotalProcessadoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalGlosaGuia {
            get {
                return this.valorTotalGlosaGuiaField;
            }
            set {
                this.valorTotalGlosaGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalFranquiaGuia {
            get {
                return this.valorTotalFranquiaGuiaField;
            }
            set {
                this.valorTotalFranquiaGuiaField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalLiberadoGuia {
            get {
                return this.valorTotalLiberadoGuiaField;
            }
            set {
                this.valorTotalLiberadoGuiaField = value;
            }
        }
    }
}
