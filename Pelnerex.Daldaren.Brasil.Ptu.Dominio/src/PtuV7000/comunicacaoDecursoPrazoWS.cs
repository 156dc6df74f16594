namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V70_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V70_00", IsNullable=false)]
    public partial class comunicacaoDecursoPrazoWS {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_comunicacaoDecursoPrazo comunicacaoDecursoPrazoField;

        private string hashField;

        /// <remarks/>
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }

        /// <remarks/>
        public ct_comunicacaoDecursoPrazo comunicacaoDecursoPrazo {
            get {
                return this.comunicacaoDecursoPrazoField;
            }
            set {
                this.comunicacaoDecursoPrazoField = value;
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
