namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;
    using System;
    using System.Diagnostics;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    public partial class ct_conselhoProfissional {

        private st_siglaConselho siglaConselhoRequisitanteField;

        private string numeroConselhoRequisitanteField;

        private st_unidadeFederativa unidadeFederativaRequisitanteField;

        /// <remarks/>
        public st_siglaConselho siglaConselhoRequisitante {
            get {
                return this.siglaConselhoRequisitanteField;
            }
            set {
                this.siglaConselhoRequisitanteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroConselhoRequisitante {
            get {
                return this.numeroConselhoRequisitanteField;
            }
            set {
                this.numeroConselhoRequisitanteField = value;
            }
        }

        /// <remarks/>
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
