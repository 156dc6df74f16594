namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_dadosAnexoQuimio {
        
        private string descricaoDiagCitHistField;
        
        private string informacoesRelevantesField;
        
        private string planoTerapeuticoField;
        
        private string dsQuimioField;
        
        private decimal alturaBenefField;
        
        private decimal pesoBenefField;
        
        private decimal supCorpField;
        
        private System.DateTime dataDiagField;
        
        private bool dataDiagFieldSpecified;
        
        private string[] cdCIDField;
        
        private st_estadTumor estadTumorField;
        
        private st_tpQuimio tpQuimioField;
        
        private st_cdFinalidade cdFinalidadeField;
        
        private st_cdEcog cdEcogField;
        
        private st_clTumor clTumorField;
        
        private bool clTumorFieldSpecified;
        
        private st_clNodulo clNoduloField;
        
        private bool clNoduloFieldSpecified;
        
        private st_clMetastase clMetastaseField;
        
        private bool clMetastaseFieldSpecified;
        
        private string numeroCiclosField;
        
        private string cicloAtualField;
        
        private string qtDiasCicloAtualField;
        
        private string intervaloCiclosField;
        
        private string dsCirurgiaField;
        
        private System.DateTime dtCirurgiaField;
        
        private bool dtCirurgiaFieldSpecified;
        
        private string dsAreaIrradField;
        
        private System.DateTime dtIrradField;
        
        private bool dtIrradFieldSpecified;
        
        private ct_identificacaoProfissionalSolic profissionalSolicitanteQuimioField;
        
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
        
        public string planoTerapeutico {
            get {
                return this.planoTerapeuticoField;
            }
            set {
                this.planoTerapeuticoField = value;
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
        
        public decimal alturaBenef {
            get {
                return this.alturaBenefField;
            }
            set {
                this.alturaBenefField = value;
            }
        }
        
        public decimal pesoBenef {
            get {
                return this.pesoBenefField;
            }
            set {
                this.pesoBenefField = value;
            }
        }
        
        public decimal supCorp {
            get {
                return this.supCorpField;
            }
            set {
                this.supCorpField = value;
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
        
        public st_tpQuimio tpQuimio {
            get {
                return this.tpQuimioField;
            }
            set {
                this.tpQuimioField = value;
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
        
        public st_clTumor clTumor {
            get {
                return this.clTumorField;
            }
            set {
                this.clTumorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clTumorSpecified {
            get {
                return this.clTumorFieldSpecified;
            }
            set {
                this.clTumorFieldSpecified = value;
            }
        }
        
        public st_clNodulo clNodulo {
            get {
                return this.clNoduloField;
            }
            set {
                this.clNoduloField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clNoduloSpecified {
            get {
                return this.clNoduloFieldSpecified;
            }
            set {
                this.clNoduloFieldSpecified = value;
            }
        }
        
        public st_clMetastase clMetastase {
            get {
                return this.clMetastaseField;
            }
            set {
                this.clMetastaseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clMetastaseSpecified {
            get {
                return this.clMetastaseFieldSpecified;
            }
            set {
                this.clMetastaseFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCiclos {
            get {
                return this.numeroCiclosField;
            }
            set {
                this.numeroCiclosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cicloAtual {
            get {
                return this.cicloAtualField;
            }
            set {
                this.cicloAtualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasCicloAtual {
            get {
                return this.qtDiasCicloAtualField;
            }
            set {
                this.qtDiasCicloAtualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string intervaloCiclos {
            get {
                return this.intervaloCiclosField;
            }
            set {
                this.intervaloCiclosField = value;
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
        
        public string dsAreaIrrad {
            get {
                return this.dsAreaIrradField;
            }
            set {
                this.dsAreaIrradField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtIrrad {
            get {
                return this.dtIrradField;
            }
            set {
                this.dtIrradField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtIrradSpecified {
            get {
                return this.dtIrradFieldSpecified;
            }
            set {
                this.dtIrradFieldSpecified = value;
            }
        }
        
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteQuimio {
            get {
                return this.profissionalSolicitanteQuimioField;
            }
            set {
                this.profissionalSolicitanteQuimioField = value;
            }
        }
    }
}
