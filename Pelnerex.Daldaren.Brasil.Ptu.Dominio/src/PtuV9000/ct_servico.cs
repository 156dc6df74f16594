namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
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
    [XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V90_00")]
    public class ct_servico {
        private string sqitemField;

        private st_tpTabela tipoTabelaField;

        private string codigoServicoField;

        [XmlElementAttribute(DataType="integer")]
        public string sqitem {
            get {
                return this.sqitemField;
            }
            set {
                this.sqitemField = value;
            }
        }

        public st_tpTabela tipoTabela {
            get {
                return this.tipoTabelaField;
            }
            set {
                this.tipoTabelaField = value;
            }
        }

        public string codigoServico {
            get {
                return this.codigoServicoField;
            }
            set {
                this.codigoServicoField = value;
            }
        }
    }
}
