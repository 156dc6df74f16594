namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;

    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_respostaA1101 {
        private string codigoDaldarenExecutoraField;

        private string codigoDaldarenOrigemField;

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private string numeroTransacaoReferenciaField;

        private ct_identificacaoBeneficiario identificacaoBeneficiarioField;

        private System.DateTime dataRespWSDField;

        private st_IdStBenef idStBenefField;

        private string numeroVersaoPTUField;

        private ct_blocoServicosA1100[] blocoServicosField;

        [XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenExecutora {
            get {
                return this.codigoDaldarenExecutoraField;
            }
            set {
                this.codigoDaldarenExecutoraField = value;
            }
        }

        [XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigem {
            get {
                return this.codigoDaldarenOrigemField;
            }
            set {
                this.codigoDaldarenOrigemField = value;
            }
        }

        [XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

        [XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }

        [XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoReferencia {
            get {
                return this.numeroTransacaoReferenciaField;
            }
            set {
                this.numeroTransacaoReferenciaField = value;
            }
        }

        public ct_identificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }

        public System.DateTime dataRespWSD {
            get {
                return this.dataRespWSDField;
            }
            set {
                this.dataRespWSDField = value;
            }
        }

        public st_IdStBenef IdStBenef {
            get {
                return this.idStBenefField;
            }
            set {
                this.idStBenefField = value;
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

        [XmlElementAttribute("blocoServicos")]
        public ct_blocoServicosA1100[] blocoServicos {
            get {
                return this.blocoServicosField;
            }
            set {
                this.blocoServicosField = value;
            }
        }
    }
}
