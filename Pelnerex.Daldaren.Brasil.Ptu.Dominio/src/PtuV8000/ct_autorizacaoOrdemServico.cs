namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public class ct_autorizacaoOrdemServico {

        private string codigoDaldarenSolicitanteField;

        private string numeroTransacaoDaldarenSolicitanteField;

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private System.DateTime dataValidadeAutorizacaoField;

        private bool dataValidadeAutorizacaoFieldSpecified;

        private string numeroVersaoPTUField;

        private string mensagemLivreField;

        private ct_blocoServicoAutorizacaoOrdemServicoRespostaPedidoServico[] blocoServicoAutorizacaoOrdemServicoField;

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoDaldarenSolicitante {
            get {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }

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

        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dataValidadeAutorizacao {
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool dataValidadeAutorizacaoSpecified {
            get {
                return this.dataValidadeAutorizacaoFieldSpecified;
            }
            set {
                this.dataValidadeAutorizacaoFieldSpecified = value;
            }
        }

        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }

        public string mensagemLivre {
            get {
                return this.mensagemLivreField;
            }
            set {
                this.mensagemLivreField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("respostaPedidoServico", IsNullable = false)]
        public ct_blocoServicoAutorizacaoOrdemServicoRespostaPedidoServico[] blocoServicoAutorizacaoOrdemServico {
            get {
                return this.blocoServicoAutorizacaoOrdemServicoField;
            }
            set {
                this.blocoServicoAutorizacaoOrdemServicoField = value;
            }
        }
    }
}
