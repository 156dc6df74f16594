namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_cabecalhoA1100 {

        private st_cdTrans codigoTransacaoField;

        private st_tpCliente tipoClienteField;

        private string codigoDaldarenSolicitanteField;

        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }

        public st_tpCliente tipoCliente {
            get {
                return this.tipoClienteField;
            }
            set {
                this.tipoClienteField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
    }
}
