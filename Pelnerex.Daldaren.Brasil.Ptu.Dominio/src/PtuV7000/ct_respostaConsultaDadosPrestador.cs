namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_respostaConsultaDadosPrestadorBlocoNomes
    {
        private ct_respostaConsultaDadosPrestadorBlocoNomesIdentificacaoPrestador identificacaoPrestadorField;

        public ct_respostaConsultaDadosPrestadorBlocoNomesIdentificacaoPrestador identificacaoPrestador
        {
            get
            {
                return this.identificacaoPrestadorField;
            }
            set
            {
                this.identificacaoPrestadorField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_respostaConsultaDadosPrestadorBlocoNomesIdentificacaoPrestador : ct_identificacaoPrestador
    {
        private string nomePrestadorField;
        private st_cdEspec codigoEspecialidadeMedicaField;
        private bool codigoEspecialidadeMedicaFieldSpecified;
        private st_tpRedeMIN tpRedeMINField;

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

        public st_cdEspec codigoEspecialidadeMedica
        {
            get
            {
                return this.codigoEspecialidadeMedicaField;
            }
            set
            {
                this.codigoEspecialidadeMedicaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoEspecialidadeMedicaSpecified
        {
            get
            {
                return this.codigoEspecialidadeMedicaFieldSpecified;
            }
            set
            {
                this.codigoEspecialidadeMedicaFieldSpecified = value;
            }
        }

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
    }
}
