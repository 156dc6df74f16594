#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000 {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00", IsNullable=false)]
    public class consultaA1100WS {
        
        private ct_cabecalhoA1100 cabecalhoField;
        
        private ct_consulta consultaA1100Field;
        
        private string hashField;
        
        public ct_cabecalhoA1100 cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        public ct_consulta consultaA1100 {
            get {
                return this.consultaA1100Field;
            }
            set {
                this.consultaA1100Field = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
    }
}

#pragma warning restore 1591
