namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    public partial class ct_ordemServicoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {

        private string numeroViaCartaoField;

        private string nomeBeneficiarioField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroViaCartao {
            get {
                return this.numeroViaCartaoField;
            }
            set {
                this.numeroViaCartaoField = value;
            }
        }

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
