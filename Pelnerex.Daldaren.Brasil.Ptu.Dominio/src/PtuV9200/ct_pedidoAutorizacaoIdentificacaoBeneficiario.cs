namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200
{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_pedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        private byte[] identificacaoBiometricaField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] identificacaoBiometrica {
            get {
                return this.identificacaoBiometricaField;
            }
            set {
                this.identificacaoBiometricaField = value;
            }
        }
    }
}
