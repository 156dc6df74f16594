namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_respostaConsultaDadosPrestador
    {
        private string numeroTransacaoPrestadoraField;
        private string numeroTransacaoOrigemBeneficiarioField;
        private st_simNao identificaSolicitacaoConfirmadaField;
        private st_cdMensErroEspec codigoMensagemErroField;
        private bool codigoMensagemErroFieldSpecified;
        private string numeroVersaoPTUField;
        private ct_respostaConsultaDadosPrestadorBlocoNomes[] blocoNomesField;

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

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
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

        public st_simNao identificaSolicitacaoConfirmada
        {
            get
            {
                return this.identificaSolicitacaoConfirmadaField;
            }
            set
            {
                this.identificaSolicitacaoConfirmadaField = value;
            }
        }

        public st_cdMensErroEspec codigoMensagemErro
        {
            get
            {
                return this.codigoMensagemErroField;
            }
            set
            {
                this.codigoMensagemErroField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoMensagemErroSpecified
        {
            get
            {
                return this.codigoMensagemErroFieldSpecified;
            }
            set
            {
                this.codigoMensagemErroFieldSpecified = value;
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

        [System.Xml.Serialization.XmlElementAttribute("blocoNomes")]
        public ct_respostaConsultaDadosPrestadorBlocoNomes[] blocoNomes
        {
            get
            {
                return this.blocoNomesField;
            }
            set
            {
                this.blocoNomesField = value;
            }
        }
    }
}
