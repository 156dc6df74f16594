namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_pedidoInsistencia
    {

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private string numeroVersaoPTUField;

        private string mensagemLivreField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario
        {
            get
            {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set
            {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        public string mensagemLivre
        {
            get
            {
                return this.mensagemLivreField;
            }
            set
            {
                this.mensagemLivreField = value;
            }
        }
    }
}
