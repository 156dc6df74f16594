namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ctm_sp-sadtAtendimento", Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ctm_spsadtAtendimento {
        
        private dm_tipoAtendimento tipoAtendimentoField;
        
        private dm_indicadorAcidente indicacaoAcidenteField;
        
        private dm_tipoConsulta tipoConsultaField;
        
        private bool tipoConsultaFieldSpecified;
        
        private dm_motivoSaidaObito motivoEncerramentoField;
        
        private bool motivoEncerramentoFieldSpecified;
        
        public dm_tipoAtendimento tipoAtendimento {
            get {
                return this.tipoAtendimentoField;
            }
            set {
                this.tipoAtendimentoField = value;
            }
        }
        
        public dm_indicadorAcidente indicacaoAcidente {
            get {
                return this.indicacaoAcidenteField;
            }
            set {
                this.indicacaoAcidenteField = value;
            }
        }
        
        public dm_tipoConsulta tipoConsulta {
            get {
                return this.tipoConsultaField;
            }
            set {
                this.tipoConsultaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tipoConsultaSpecified {
            get {
                return this.tipoConsultaFieldSpecified;
            }
            set {
                this.tipoConsultaFieldSpecified = value;
            }
        }
        
        public dm_motivoSaidaObito motivoEncerramento {
            get {
                return this.motivoEncerramentoField;
            }
            set {
                this.motivoEncerramentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool motivoEncerramentoSpecified {
            get {
                return this.motivoEncerramentoFieldSpecified;
            }
            set {
                this.motivoEncerramentoFieldSpecified = value;
            }
        }
    }
}
