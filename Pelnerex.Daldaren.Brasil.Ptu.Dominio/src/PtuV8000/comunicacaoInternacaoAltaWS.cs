namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable=false)]
    public partial class comunicacaoInternacaoAltaWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_comunicacaoInternacaoAlta comunicacaoInternacaoAltaField;
        
        private string hashField;
        
        /// <remarks/>
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public ct_comunicacaoInternacaoAlta comunicacaoInternacaoAlta {
            get {
                return this.comunicacaoInternacaoAltaField;
            }
            set {
                this.comunicacaoInternacaoAltaField = value;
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
