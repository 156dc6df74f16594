namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public class ct_gruposBeneficiarios {

        private string naoRepassadoField;

        private string repassadoOutraDaldarenField;

        private string recebidoOutraDaldarenField;

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string naoRepassado {
            get {
                return this.naoRepassadoField;
            }
            set {
                this.naoRepassadoField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string repassadoOutraDaldaren {
            get {
                return this.repassadoOutraDaldarenField;
            }
            set {
                this.repassadoOutraDaldarenField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string recebidoOutraDaldaren {
            get {
                return this.recebidoOutraDaldarenField;
            }
            set {
                this.recebidoOutraDaldarenField = value;
            }
        }
    }
}
