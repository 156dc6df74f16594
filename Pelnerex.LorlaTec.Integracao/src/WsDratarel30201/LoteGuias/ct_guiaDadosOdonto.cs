namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.LoteGuias {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_guiaDadosOdonto {
        private string numeroGuiaPrestadorField;
        
        private string numeroGuiaOperadoraField;
        
        private string numeroCarteiraField;
        
        private dm_simNao atendimentoRNField;
        
        private string nomeBeneficiarioField;
        
        private string numeroCNSField;
        
        private byte[] identificadorBeneficiarioField;
        
        private ct_valorTotal vlInformadoGuiaField;
        
        private ct_motivoGlosa[] glosaGuiaField;
        
        private ct_guiaDadosOdontoProcedimentoRealizado[] procedimentosRealizadosField;
        
        public string numeroGuiaPrestador {
            get {
                return this.numeroGuiaPrestadorField;
            }
            set {
                this.numeroGuiaPrestadorField = value;
            }
        }
        
        public string numeroGuiaOperadora {
            get {
                return this.numeroGuiaOperadoraField;
            }
            set {
                this.numeroGuiaOperadoraField = value;
            }
        }
        
        public string numeroCarteira {
            get {
                return this.numeroCarteiraField;
            }
            set {
                this.numeroCarteiraField = value;
            }
        }
        
        public dm_simNao atendimentoRN {
            get {
                return this.atendimentoRNField;
            }
            set {
                this.atendimentoRNField = value;
            }
        }
        
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
        
        public string numeroCNS {
            get {
                return this.numeroCNSField;
            }
            set {
                this.numeroCNSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] identificadorBeneficiario {
            get {
                return this.identificadorBeneficiarioField;
            }
            set {
                this.identificadorBeneficiarioField = value;
            }
        }
        
        public ct_valorTotal vlInformadoGuia {
            get {
                return this.vlInformadoGuiaField;
            }
            set {
                this.vlInformadoGuiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("motivoGlosa", IsNullable=false)]
        public ct_motivoGlosa[] glosaGuia {
            get {
                return this.glosaGuiaField;
            }
            set {
                this.glosaGuiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("procedimentoRealizado", IsNullable=false)]
        public ct_guiaDadosOdontoProcedimentoRealizado[] procedimentosRealizados {
            get {
                return this.procedimentosRealizadosField;
            }
            set {
                this.procedimentosRealizadosField = value;
            }
        }
    }
}
