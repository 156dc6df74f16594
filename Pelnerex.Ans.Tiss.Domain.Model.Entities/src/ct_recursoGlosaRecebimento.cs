namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ct_recursoGlosaRecebimento {
        
        private string nrProtocoloRecursoGlosaField;
        
        private System.DateTime dataEnvioRecursoField;
        
        private System.DateTime dataRecebimentoRecursoField;
        
        private string numeroLoteField;
        
        private string registroANSField;
        
        private ct_contratadoDados dadosPrestadorField;
        
        private string nrProtocoloRecursadoField;
        
        private ct_recursoGlosaRecebimentoRecursoProtocolo recursoProtocoloField;
        
        private string qtGuiasRecursoField;
        
        private ct_recursoGlosaRecebimentoGuiasRecurso[] guiasRecursoField;
        
        private string observacaoField;
        
        private decimal valorTotalRecursadoField;
        
        public string nrProtocoloRecursoGlosa {
            get {
                return this.nrProtocoloRecursoGlosaField;
            }
            set {
                this.nrProtocoloRecursoGlosaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataEnvioRecurso {
            get {
                return this.dataEnvioRecursoField;
            }
            set {
                this.dataEnvioRecursoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRecebimentoRecurso {
            get {
                return this.dataRecebimentoRecursoField;
            }
            set {
                this.dataRecebimentoRecursoField = value;
            }
        }
        
        public string numeroLote {
            get {
                return this.numeroLoteField;
            }
            set {
                this.numeroLoteField = value;
            }
        }
        
        public string registroANS {
            get {
                return this.registroANSField;
            }
            set {
                this.registroANSField = value;
            }
        }
        
        public ct_contratadoDados dadosPrestador {
            get {
                return this.dadosPrestadorField;
            }
            set {
                this.dadosPrestadorField = value;
            }
        }
        
        public string nrProtocoloRecursado {
            get {
                return this.nrProtocoloRecursadoField;
            }
            set {
                this.nrProtocoloRecursadoField = value;
            }
        }
        
        public ct_recursoGlosaRecebimentoRecursoProtocolo recursoProtocolo {
            get {
                return this.recursoProtocoloField;
            }
            set {
                this.recursoProtocoloField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtGuiasRecurso {
            get {
                return this.qtGuiasRecursoField;
            }
            set {
                this.qtGuiasRecursoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("guiasRecurso")]
        public ct_recursoGlosaRecebimentoGuiasRecurso[] guiasRecurso {
            get {
                return this.guiasRecursoField;
            }
            set {
                this.guiasRecursoField = value;
            }
        }
        
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        public decimal valorTotalRecursado {
            get {
                return this.valorTotalRecursadoField;
            }
            set {
                this.valorTotalRecursadoField = value;
            }
        }
    }
}
