namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200
{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_identificacaoPrestadorExecut {
        
        private string codigoDaldarenField;
        
        private string codigoPrestadorField;
        
        private string nomePrestadorField;
        
        private st_tpRedeMIN tpRedeMINField;
        
        private string numeroCBOField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoPrestador {
            get {
                return this.codigoPrestadorField;
            }
            set {
                this.codigoPrestadorField = value;
            }
        }
        
        public string nomePrestador {
            get {
                return this.nomePrestadorField;
            }
            set {
                this.nomePrestadorField = value;
            }
        }
        
        public st_tpRedeMIN tpRedeMIN {
            get {
                return this.tpRedeMINField;
            }
            set {
                this.tpRedeMINField = value;
            }
        }
        
        public string numeroCBO {
            get {
                return this.numeroCBOField;
            }
            set {
                this.numeroCBOField = value;
            }
        }
    }
}
