namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario
    {

        private string nomeBeneficiarioField;

        private string nomeSocialField;

        /// <remarks/>
        public string nomeBeneficiario
        {
            get
            {
                return this.nomeBeneficiarioField;
            }
            set
            {
                this.nomeBeneficiarioField = value;
            }
        }

        /// <remarks/>
        public string nomeSocial
        {
            get
            {
                return this.nomeSocialField;
            }
            set
            {
                this.nomeSocialField = value;
            }
        }
    }
}
