namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;
    using System.Diagnostics;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public partial class ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        private string nomeBeneficiarioField;

        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }
    }
}
