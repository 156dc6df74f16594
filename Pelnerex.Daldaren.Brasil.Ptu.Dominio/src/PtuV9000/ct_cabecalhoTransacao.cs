namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public class ct_cabecalhoTransacao {

        private st_cdTrans codigoTransacaoField;

        private string codigoDaldarenPrestadoraField;

        private string codigoDaldarenOrigemBeneficiarioField;

        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenPrestadora {
            get {
                return this.codigoDaldarenPrestadoraField;
            }
            set {
                this.codigoDaldarenPrestadoraField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigemBeneficiario {
            get {
                return this.codigoDaldarenOrigemBeneficiarioField;
            }
            set {
                this.codigoDaldarenOrigemBeneficiarioField = value;
            }
        }
    }
}
