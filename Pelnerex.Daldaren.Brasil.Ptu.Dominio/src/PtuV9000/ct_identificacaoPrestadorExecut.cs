namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_identificacaoPrestadorExecut
    {

        private string codigoDaldarenField;

        private string codigoPrestadorField;

        private string nomePrestadorField;

        private st_tpRedeMIN tpRedeMINField;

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
        public string nomePrestador
        {
            get
            {
                return this.nomePrestadorField;
            }
            set
            {
                this.nomePrestadorField = value;
            }
        }

        /// <remarks/>
        public st_tpRedeMIN tpRedeMIN
        {
            get
            {
                return this.tpRedeMINField;
            }
            set
            {
                this.tpRedeMINField = value;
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
