namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000 {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_ordemServicoConselhoProfissional : ct_conselhoProfissional {
        
        private string nomePrestadorRequisitanteField;
        
        public string nomePrestadorRequisitante {
            get {
                return this.nomePrestadorRequisitanteField;
            }
            set {
                this.nomePrestadorRequisitanteField = value;
            }
        }
    }
}
