namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_comunicacaoInternacaoAlta {

        private string numeroTransacaoPrestadoraField;

        private ct_comunicacaoInternacaoAltaIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private st_simNao idRNField;

        private System.DateTime dataEventoField;

        private st_tpEvento tpEventoField;

        private string motivoEncerramentoField;

        private st_tpInternacao tpInternacaoField;

        private bool tpInternacaoFieldSpecified;

        private string tokenField;

        private string numeroVersaoPTUField;

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

        public ct_comunicacaoInternacaoAltaIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }

        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                this.dataEventoField = value;
            }
        }

        public st_tpEvento tpEvento {
            get {
                return this.tpEventoField;
            }
            set {
                this.tpEventoField = value;
            }
        }

        public string motivoEncerramento {
            get {
                return this.motivoEncerramentoField;
            }
            set {
                this.motivoEncerramentoField = value;
            }
        }

        public st_tpInternacao tpInternacao {
            get {
                return this.tpInternacaoField;
            }
            set {
                this.tpInternacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool tpInternacaoSpecified {
            get {
                return this.tpInternacaoFieldSpecified;
            }
            set {
                this.tpInternacaoFieldSpecified = value;
            }
        }

        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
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
    }
}
