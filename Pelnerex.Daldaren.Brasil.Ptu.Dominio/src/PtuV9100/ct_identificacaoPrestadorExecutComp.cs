namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_identificacaoPrestadorExecutComp
    {

        private string codigoDaldarenField;

        private string codigoPrestadorField;

        private string numeroCBOField;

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
