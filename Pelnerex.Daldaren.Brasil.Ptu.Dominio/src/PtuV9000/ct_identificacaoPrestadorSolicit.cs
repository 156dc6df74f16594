namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_identificacaoPrestadorSolicit
    {

        private string codigoDaldarenField;

        private string codigoPrestadorField;

        private string nomePrestadorSolicField;

        private st_siglaConselho siglaConselhoField;

        private string numeroConselhoField;

        private st_unidadeFederativa unidadeFederativaField;

        private string numeroCBOField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string codigoDaldaren
        {
            get
            {
                return this.codigoDaldarenField;
            }
            set
            {
                this.codigoDaldarenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string codigoPrestador
        {
            get
            {
                return this.codigoPrestadorField;
            }
            set
            {
                this.codigoPrestadorField = value;
            }
        }

        /// <remarks/>
        public string nomePrestadorSolic
        {
            get
            {
                return this.nomePrestadorSolicField;
            }
            set
            {
                this.nomePrestadorSolicField = value;
            }
        }

        /// <remarks/>
        public st_siglaConselho siglaConselho
        {
            get
            {
                return this.siglaConselhoField;
            }
            set
            {
                this.siglaConselhoField = value;
            }
        }

        /// <remarks/>
        public string numeroConselho
        {
            get
            {
                return this.numeroConselhoField;
            }
            set
            {
                this.numeroConselhoField = value;
            }
        }

        /// <remarks/>
        public st_unidadeFederativa unidadeFederativa
        {
            get
            {
                return this.unidadeFederativaField;
            }
            set
            {
                this.unidadeFederativaField = value;
            }
        }

        /// <remarks/>
        public string numeroCBO
        {
            get
            {
                return this.numeroCBOField;
            }
            set
            {
                this.numeroCBOField = value;
            }
        }
    }
}
