namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_dadosAnexoRadio {
        
        private string descricaoDiagCitHistField;
        
        private string informacoesRelevantesField;
        
        private string dsRadioField;
        
        private System.DateTime dataDiagField;
        
        private bool dataDiagFieldSpecified;
        
        private string[] cdCIDField;
        
        private st_estadTumor estadTumorField;
        
        private st_cdFinalidade cdFinalidadeField;
        
        private st_cdEcog cdEcogField;
        
        private st_cdDiagImg cdDiagImgField;
        
        private bool cdDiagImgFieldSpecified;
        
        private string qtCamposField;
        
        private string qtDoseDiaField;
        
        private string qtDoseTotalField;
        
        private string qtDiasTratamentoField;
        
        private System.DateTime dtPrevAdminField;
        
        private string dsCirurgiaField;
        
        private System.DateTime dtCirurgiaField;
        
        private bool dtCirurgiaFieldSpecified;
        
        private string dsQuimioField;
        
        private System.DateTime dtQuimioField;
        
        private bool dtQuimioFieldSpecified;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteRadioField;
        
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        public string dsRadio {
            get {
                return this.dsRadioField;
            }
            set {
                this.dsRadioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        public st_cdDiagImg cdDiagImg {
            get {
                return this.cdDiagImgField;
            }
            set {
                this.cdDiagImgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdDiagImgSpecified {
            get {
                return this.cdDiagImgFieldSpecified;
            }
            set {
                this.cdDiagImgFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtCampos {
            get {
                return this.qtCamposField;
            }
            set {
                this.qtCamposField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseDia {
            get {
                return this.qtDoseDiaField;
            }
            set {
                this.qtDoseDiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseTotal {
            get {
                return this.qtDoseTotalField;
            }
            set {
                this.qtDoseTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasTratamento {
            get {
                return this.qtDiasTratamentoField;
            }
            set {
                this.qtDiasTratamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtPrevAdmin {
            get {
                return this.dtPrevAdminField;
            }
            set {
                this.dtPrevAdminField = value;
            }
        }
        
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtQuimio {
            get {
                return this.dtQuimioField;
            }
            set {
                this.dtQuimioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtQuimioSpecified {
            get {
                return this.dtQuimioFieldSpecified;
            }
            set {
                this.dtQuimioFieldSpecified = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteRadio {
            get {
                return this.profissionalSolicitanteRadioField;
            }
            set {
                this.profissionalSolicitanteRadioField = value;
            }
        }
    }
}
