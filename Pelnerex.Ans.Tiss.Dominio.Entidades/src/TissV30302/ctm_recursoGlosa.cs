using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ctm_recursoGlosa {
        
        private string registroANSField;
        
        private string numeroGuiaRecGlosaPrestadorField;
        
        private string nomeOperadoraField;
        
        private dm_objetoRecurso objetoRecursoField;
        
        private string numeroGuiaRecGlosaOperadoraField;
        
        private ct_contratadoDados dadosContratadoField;
        
        private string numeroLoteField;
        
        private string numeroProtocoloField;

        private ctm_recursoGlosaOpcaoRecurso opcaoRecursoField;

        private decimal valorTotalRecursadoField;
        
        private System.DateTime dataRecursoField;
        
        /// <remarks/>
        public string registroANS {
            get {
                return this.registroANSField;
            }
            set {
                this.registroANSField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaRecGlosaPrestador {
            get {
                return this.numeroGuiaRecGlosaPrestadorField;
            }
            set {
                this.numeroGuiaRecGlosaPrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string nomeOperadora {
            get {
                return this.nomeOperadoraField;
            }
            set {
                this.nomeOperadoraField = value;
            }
        }
        
        /// <remarks/>
        public dm_objetoRecurso objetoRecurso {
            get {
                return this.objetoRecursoField;
            }
            set {
                this.objetoRecursoField = value;
            }
        }
        
        /// <remarks/>
        public string numeroGuiaRecGlosaOperadora {
            get {
                return this.numeroGuiaRecGlosaOperadoraField;
            }
            set {
                this.numeroGuiaRecGlosaOperadoraField = value;
            }
        }
        
        /// <remarks/>
        public ct_contratadoDados dadosContratado {
            get {
                return this.dadosContratadoField;
            }
            set {
                this.dadosContratadoField = value;
            }
        }
        
        /// <remarks/>
        public string numeroLote {
            get {
                return this.numeroLoteField;
            }
            set {
                this.numeroLoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroProtocolo {
            get {
                return this.numeroProtocoloField;
            }
            set {
                this.numeroProtocoloField = value;
            }
        }
        

        public ctm_recursoGlosaOpcaoRecurso opcaoRecurso {
            get {
                return this.opcaoRecursoField;
            }
            set {
                this.opcaoRecursoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valorTotalRecursado {
            get {
                return this.valorTotalRecursadoField;
            }
            set {
                this.valorTotalRecursadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRecurso {
            get {
                return this.dataRecursoField;
            }
            set {
                this.dataRecursoField = value;
            }
        }
    }
}
