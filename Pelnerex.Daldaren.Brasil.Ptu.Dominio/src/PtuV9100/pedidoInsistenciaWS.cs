namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00", IsNullable=false)]
    public class pedidoInsistenciaWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_pedidoInsistencia pedidoInsistenciaField;
        
        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_pedidoInsistencia pedidoInsistencia
        {
            get
            {
                return this.pedidoInsistenciaField;
            }
            set
            {
                this.pedidoInsistenciaField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
    }
}
