namespace Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public partial class ct_procedimentoExecutadoSadt {
        
        private string sequencialItemField;
        
        private System.DateTime dataExecucaoField;
        
        private System.DateTime horaInicialField;
        
        private bool horaInicialFieldSpecified;
        
        private System.DateTime horaFinalField;
        
        private bool horaFinalFieldSpecified;
        
        private ct_procedimentoDados procedimentoField;
        
        private string quantidadeExecutadaField;
        
        private dm_viaDeAcesso viaAcessoField;
        
        private bool viaAcessoFieldSpecified;
        
        private dm_tecnicaUtilizada tecnicaUtilizadaField;
        
        private bool tecnicaUtilizadaFieldSpecified;
        
        private decimal reducaoAcrescimoField;
        
        private decimal valorUnitarioField;
        
        private decimal valorTotalField;
        
        private ct_identEquipeSADT[] equipeSadtField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string sequencialItem {
            get {
                return this.sequencialItemField;
            }
            set {
                this.sequencialItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataExecucao {
            get {
                return this.dataExecucaoField;
            }
            set {
                this.dataExecucaoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "string", ElementName = "horaInicial")]
        public string horaInicialString
        {
            get
            {
                return horaInicialFieldSpecified ? horaInicialField.ToString("HH:mm:sszzz") : null;
            }
            set
            {
                horaInicialField = System.DateTime.Parse(value);
                horaInicialFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "string", ElementName = "horaFinal")]
        public string horaFinalString
        {
            get
            {
                return horaFinalFieldSpecified ? horaFinalField.ToString("HH:mm:sszzz") : null;
            }
            set
            {
                horaFinalField = System.DateTime.Parse(value);
                horaFinalFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime horaInicial
        {
            get
            {
                return this.horaInicialField;
            }
            set
            {
                this.horaInicialField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horaInicialSpecified {
            get {
                return this.horaInicialFieldSpecified;
            }
            set {
                this.horaInicialFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime horaFinal {
            get {
                return this.horaFinalField;
            }
            set {
                this.horaFinalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horaFinalSpecified {
            get {
                return this.horaFinalFieldSpecified;
            }
            set {
                this.horaFinalFieldSpecified = value;
            }
        }
        
        public ct_procedimentoDados procedimento {
            get {
                return this.procedimentoField;
            }
            set {
                this.procedimentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string quantidadeExecutada {
            get {
                return this.quantidadeExecutadaField;
            }
            set {
                this.quantidadeExecutadaField = value;
            }
        }
        
        public dm_viaDeAcesso viaAcesso {
            get {
                return this.viaAcessoField;
            }
            set {
                this.viaAcessoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool viaAcessoSpecified {
            get {
                return this.viaAcessoFieldSpecified;
            }
            set {
                this.viaAcessoFieldSpecified = value;
            }
        }
        
        public dm_tecnicaUtilizada tecnicaUtilizada {
            get {
                return this.tecnicaUtilizadaField;
            }
            set {
                this.tecnicaUtilizadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tecnicaUtilizadaSpecified {
            get {
                return this.tecnicaUtilizadaFieldSpecified;
            }
            set {
                this.tecnicaUtilizadaFieldSpecified = value;
            }
        }
        
        public decimal reducaoAcrescimo {
            get {
                return this.reducaoAcrescimoField;
            }
            set {
                this.reducaoAcrescimoField = value;
            }
        }
        
        public decimal valorUnitario {
            get {
                return this.valorUnitarioField;
            }
            set {
                this.valorUnitarioField = value;
            }
        }
        
        public decimal valorTotal {
            get {
                return this.valorTotalField;
            }
            set {
                this.valorTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("equipeSadt")]
        public ct_identEquipeSADT[] equipeSadt {
            get {
                return this.equipeSadtField;
            }
            set {
                this.equipeSadtField = value;
            }
        }
    }
}
