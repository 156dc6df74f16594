namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public class ct_blocoServicosA1100 {

        private ct_servico servicoField;

        private decimal quantidadeServicoField;

        private st_IdRespWsd idRespostaWsdField;

        private st_cdMensEspec codigoMensagemEspecificaField;

        private bool codigoMensagemEspecificaFieldSpecified;

        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }

        public decimal quantidadeServico {
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }

        public st_IdRespWsd idRespostaWsd {
            get {
                return this.idRespostaWsdField;
            }
            set {
                this.idRespostaWsdField = value;
            }
        }

        public st_cdMensEspec codigoMensagemEspecifica {
            get {
                return this.codigoMensagemEspecificaField;
            }
            set {
                this.codigoMensagemEspecificaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoMensagemEspecificaSpecified {
            get {
                return this.codigoMensagemEspecificaFieldSpecified;
            }
            set {
                this.codigoMensagemEspecificaFieldSpecified = value;
            }
        }
    }
}
