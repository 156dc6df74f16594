namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_consultaDadosPrestadorCt_conselhoProfissional
    {
        private st_siglaConselho siglaConselhoField;
        private string numeroConselhoField;
        private st_unidadeFederativa unidadeFederativaField;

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

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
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
    }
}
