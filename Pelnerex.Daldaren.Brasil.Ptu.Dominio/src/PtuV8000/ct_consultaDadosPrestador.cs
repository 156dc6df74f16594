namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_consultaDadosPrestador {
        private string numeroTransacaoPrestadoraField;
        private string nomePrestadorField;
        private string cnpjCpfPrestadorField;
        private ct_consultaDadosPrestadorCt_conselhoProfissional ct_conselhoProfissionalField;
        private string numeroVersaoPTUField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cnpjCpfPrestador {
            get {
                return this.cnpjCpfPrestadorField;
            }
            set {
                this.cnpjCpfPrestadorField = value;
            }
        }
        
        public ct_consultaDadosPrestadorCt_conselhoProfissional ct_conselhoProfissional {
            get {
                return this.ct_conselhoProfissionalField;
            }
            set {
                this.ct_conselhoProfissionalField = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_consultaDadosPrestadorCt_conselhoProfissional {
        private st_siglaConselho siglaConselhoField;
        private string numeroConselhoField;
        private st_unidadeFederativa unidadeFederativaField;
        
        public st_siglaConselho siglaConselho {
            get {
                return this.siglaConselhoField;
            }
            set {
                this.siglaConselhoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroConselho {
            get {
                return this.numeroConselhoField;
            }
            set {
                this.numeroConselhoField = value;
            }
        }
        
        public st_unidadeFederativa unidadeFederativa {
            get {
                return this.unidadeFederativaField;
            }
            set {
                this.unidadeFederativaField = value;
            }
        }
    }
}
