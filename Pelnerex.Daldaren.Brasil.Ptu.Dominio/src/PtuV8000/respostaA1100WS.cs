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
    public partial class respostaA1100WS {
        
        private ct_cabecalhoA1100 cabecalhoField;
        
        private ct_respostaA1101[] respostaA1100Field;
        
        private string hashField;
        
        /// <remarks/>
        public ct_cabecalhoA1100 cabecalho {
            get {
                return this.cabecalhoField;
            }
            set {
                this.cabecalhoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("respostaA1100")]
        public ct_respostaA1101[] respostaA1100 {
            get {
                return this.respostaA1100Field;
            }
            set {
                this.respostaA1100Field = value;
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
