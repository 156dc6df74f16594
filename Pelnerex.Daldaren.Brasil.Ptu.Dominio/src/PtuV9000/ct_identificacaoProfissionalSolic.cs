namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_identificacaoProfissionalSolic 
    {

        private string nomeProfissionalField;

        private string numeroTelefoneField;

        private string enderecoEmailField;

        /// <remarks/>
        public string nomeProfissional
        {
            get
            {
                return this.nomeProfissionalField;
            }
            set
            {
                this.nomeProfissionalField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTelefone
        {
            get
            {
                return this.numeroTelefoneField;
            }
            set
            {
                this.numeroTelefoneField = value;
            }
        }

        /// <remarks/>
        public string enderecoEmail
        {
            get
            {
                return this.enderecoEmailField;
            }
            set
            {
                this.enderecoEmailField = value;
            }
        }
    }
}
