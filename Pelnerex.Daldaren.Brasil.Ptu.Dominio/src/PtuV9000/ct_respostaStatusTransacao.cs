namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public class ct_respostaStatusTransacao {

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private st_tpIdentificadorConfirmacao tpIdentificadorConfirmacaoField;

        private System.DateTime dataValidadeAutorizacaoField;

        private bool dataValidadeAutorizacaoFieldSpecified;

        private string numeroVersaoPTUField;

        private st_tpSexo tpSexoField;

        private bool tpSexoFieldSpecified;

        private System.DateTime dtNascField;

        private bool dtNascFieldSpecified;

        private string observacaoField;

        private ct_blocoServicoRespostaStatusRespostaPedidoServico[] blocoServicoRespostaPedidoField;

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

        public st_tpIdentificadorConfirmacao tpIdentificadorConfirmacao {
            get {
                return this.tpIdentificadorConfirmacaoField;
            }
            set {
                this.tpIdentificadorConfirmacaoField = value;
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

        public st_tpSexo tpSexo {
            get {
                return this.tpSexoField;
            }
            set {
                this.tpSexoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool tpSexoSpecified {
            get {
                return this.tpSexoFieldSpecified;
            }
            set {
                this.tpSexoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dtNasc {
            get {
                return this.dtNascField;
            }
            set {
                this.dtNascField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool dtNascSpecified {
            get {
                return this.dtNascFieldSpecified;
            }
            set {
                this.dtNascFieldSpecified = value;
            }
        }

        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("respostaPedidoServico", IsNullable = false)]
        public ct_blocoServicoRespostaStatusRespostaPedidoServico[] blocoServicoRespostaPedido {
            get {
                return this.blocoServicoRespostaPedidoField;
            }
            set {
                this.blocoServicoRespostaPedidoField = value;
            }
        }
    }
}
