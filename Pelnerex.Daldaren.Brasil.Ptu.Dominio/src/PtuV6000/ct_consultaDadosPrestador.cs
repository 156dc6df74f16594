namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_consultaDadosPrestador
    {
        private string numeroTransacaoPrestadoraField;

        private string nomePrestadorField;

        private string cnpjCpfPrestadorField;

        private ct_consultaDadosPrestadorCt_conselhoProfissional ct_conselhoProfissionalField;

        private string numeroVersaoPTUField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora
        {
            get
            {
                return this.numeroTransacaoPrestadoraField;
            }
            set
            {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cnpjCpfPrestador
        {
            get
            {
                return this.cnpjCpfPrestadorField;
            }
            set
            {
                this.cnpjCpfPrestadorField = value;
            }
        }

        public ct_consultaDadosPrestadorCt_conselhoProfissional ct_conselhoProfissional
        {
            get
            {
                return this.ct_conselhoProfissionalField;
            }
            set
            {
                this.ct_conselhoProfissionalField = value;
            }
        }

        public string numeroVersaoPTU
        {
            get
            {
                return this.numeroVersaoPTUField;
            }
            set
            {
                this.numeroVersaoPTUField = value;
            }
        }
    }
}
