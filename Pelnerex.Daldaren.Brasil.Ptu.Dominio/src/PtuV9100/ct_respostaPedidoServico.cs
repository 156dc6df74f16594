namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_respostaPedidoServico {

        private ct_respostaPedidoServicoServico servicoField;

        private decimal quantidadeAutorizadaField;

        private bool quantidadeAutorizadaFieldSpecified;

        private ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificasField;

        public ct_respostaPedidoServicoServico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }

        public decimal quantidadeAutorizada {
            get {
                return this.quantidadeAutorizadaField;
            }
            set {
                this.quantidadeAutorizadaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool quantidadeAutorizadaSpecified {
            get {
                return this.quantidadeAutorizadaFieldSpecified;
            }
            set {
                this.quantidadeAutorizadaFieldSpecified = value;
            }
        }

        public ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificas {
            get {
                return this.mensagensEspecificasField;
            }
            set {
                this.mensagensEspecificasField = value;
            }
        }
    }
}
