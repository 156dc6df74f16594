namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.ans.gov.br/padroes/tiss/schemas", IsNullable=false)]
    public class tissFaultWS {
        
        private st_tissFault tissFaultField;
        
        /// <remarks/>
        public st_tissFault tissFault {
            get {
                return this.tissFaultField;
            }
            set {
                this.tissFaultField = value;
            }
        }
    }
}
