namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_erroInesperado
    {
        private string _numeroTransacaoPrestador;

        private string _numeroTransacaoOrigemBeneficiario;

        private string _mensagemErro;

        private st_codigoErro _codigoMensagemExcecao;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoPrestadora
        {
            get
            {
                return this._numeroTransacaoPrestador;
            }
            set
            {
                this._numeroTransacaoPrestador = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario
        {
            get
            {
                return this._numeroTransacaoOrigemBeneficiario;
            }
            set
            {
                this._numeroTransacaoOrigemBeneficiario = value;
            }
        }

        /// <remarks/>
        public st_codigoErro codigoMensagemExcecao
        {
            get
            {
                return this._codigoMensagemExcecao;
            }
            set
            {
                this._codigoMensagemExcecao = value;
            }
        }

        /// <remarks/>
        public string mensagemErro
        {
            get
            {
                return this._mensagemErro;
            }
            set
            {
                this._mensagemErro = value;
            }
        }
    }
}
