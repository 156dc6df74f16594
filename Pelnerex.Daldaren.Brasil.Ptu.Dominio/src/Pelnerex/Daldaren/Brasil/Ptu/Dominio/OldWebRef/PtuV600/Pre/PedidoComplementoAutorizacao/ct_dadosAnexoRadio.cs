namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_dadosAnexoRadio
    {
        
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
        
        /// <remarks/>
        public string descricaoDiagCitHist
        {
            get
            {
                return this.descricaoDiagCitHistField;
            }
            set
            {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        /// <remarks/>
        public string informacoesRelevantes
        {
            get
            {
                return this.informacoesRelevantesField;
            }
            set
            {
                this.informacoesRelevantesField = value;
            }
        }
        
        /// <remarks/>
        public string dsRadio
        {
            get
            {
                return this.dsRadioField;
            }
            set
            {
                this.dsRadioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag
        {
            get
            {
                return this.dataDiagField;
            }
            set
            {
                this.dataDiagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified
        {
            get
            {
                return this.dataDiagFieldSpecified;
            }
            set
            {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID
        {
            get
            {
                return this.cdCIDField;
            }
            set
            {
                this.cdCIDField = value;
            }
        }
        
        /// <remarks/>
        public st_estadTumor estadTumor
        {
            get
            {
                return this.estadTumorField;
            }
            set
            {
                this.estadTumorField = value;
            }
        }
        
        /// <remarks/>
        public st_cdFinalidade cdFinalidade
        {
            get
            {
                return this.cdFinalidadeField;
            }
            set
            {
                this.cdFinalidadeField = value;
            }
        }
        
        /// <remarks/>
        public st_cdEcog cdEcog
        {
            get
            {
                return this.cdEcogField;
            }
            set
            {
                this.cdEcogField = value;
            }
        }
        
        /// <remarks/>
        public st_cdDiagImg cdDiagImg
        {
            get
            {
                return this.cdDiagImgField;
            }
            set
            {
                this.cdDiagImgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdDiagImgSpecified
        {
            get
            {
                return this.cdDiagImgFieldSpecified;
            }
            set
            {
                this.cdDiagImgFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtCampos
        {
            get
            {
                return this.qtCamposField;
            }
            set
            {
                this.qtCamposField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseDia
        {
            get
            {
                return this.qtDoseDiaField;
            }
            set
            {
                this.qtDoseDiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseTotal
        {
            get
            {
                return this.qtDoseTotalField;
            }
            set
            {
                this.qtDoseTotalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasTratamento
        {
            get
            {
                return this.qtDiasTratamentoField;
            }
            set
            {
                this.qtDiasTratamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtPrevAdmin
        {
            get
            {
                return this.dtPrevAdminField;
            }
            set
            {
                this.dtPrevAdminField = value;
            }
        }
        
        /// <remarks/>
        public string dsCirurgia
        {
            get
            {
                return this.dsCirurgiaField;
            }
            set
            {
                this.dsCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia
        {
            get
            {
                return this.dtCirurgiaField;
            }
            set
            {
                this.dtCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified
        {
            get
            {
                return this.dtCirurgiaFieldSpecified;
            }
            set
            {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string dsQuimio
        {
            get
            {
                return this.dsQuimioField;
            }
            set
            {
                this.dsQuimioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtQuimio
        {
            get
            {
                return this.dtQuimioField;
            }
            set
            {
                this.dtQuimioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtQuimioSpecified
        {
            get
            {
                return this.dtQuimioFieldSpecified;
            }
            set
            {
                this.dtQuimioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteRadio
        {
            get
            {
                return this.profissionalSolicitanteRadioField;
            }
            set
            {
                this.profissionalSolicitanteRadioField = value;
            }
        }
    }
}
