namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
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
    [XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_consulta {
        private System.DateTime dataDiaSolicitadoField;

        private string numeroVersaoPTUField;

        [XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiaSolicitado {
            get {
                return this.dataDiaSolicitadoField;
            }
            set {
                this.dataDiaSolicitadoField = value;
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
