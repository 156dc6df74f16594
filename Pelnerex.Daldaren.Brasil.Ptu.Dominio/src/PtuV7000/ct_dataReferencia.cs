namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public partial class ct_dataReferencia
    {

        private string anoReferenciaField;
        private string mesReferenciaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string anoReferencia
        {
            get
            {
                return this.anoReferenciaField;
            }
            set
            {
                this.anoReferenciaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string mesReferencia
        {
            get
            {
                return this.mesReferenciaField;
            }
            set
            {
                this.mesReferenciaField = value;
            }
        }
    }
}
