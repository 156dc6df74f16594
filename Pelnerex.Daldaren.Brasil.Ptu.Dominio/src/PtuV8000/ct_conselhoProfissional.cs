namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public class ct_conselhoProfissional {

        private st_siglaConselho siglaConselhoRequisitanteField;

        private string numeroConselhoRequisitanteField;

        private st_unidadeFederativa unidadeFederativaRequisitanteField;

        public st_siglaConselho siglaConselhoRequisitante {
            get {
                return this.siglaConselhoRequisitanteField;
            }
            set {
                this.siglaConselhoRequisitanteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroConselhoRequisitante {
            get {
                return this.numeroConselhoRequisitanteField;
            }
            set {
                this.numeroConselhoRequisitanteField = value;
            }
        }

        public st_unidadeFederativa unidadeFederativaRequisitante {
            get {
                return this.unidadeFederativaRequisitanteField;
            }
            set {
                this.unidadeFederativaRequisitanteField = value;
            }
        }
    }
}
