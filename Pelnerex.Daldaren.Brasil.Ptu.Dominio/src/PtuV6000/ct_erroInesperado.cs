namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
    public class ct_erroInesperado {

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private st_codigoErro codigoMensagemExcecaoField;

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }

        public st_codigoErro codigoMensagemExcecao {
            get {
                return this.codigoMensagemExcecaoField;
            }
            set {
                this.codigoMensagemExcecaoField = value;
            }
        }
    }
}
