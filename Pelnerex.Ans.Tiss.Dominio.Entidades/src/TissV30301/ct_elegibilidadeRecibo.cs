#pragma warning disable CS1591

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ct_elegibilidadeRecibo
    {
        private string registroANSField;

        private string numeroCarteiraField;

        private System.DateTime validadeCarteiraField;

        private bool validadeCarteiraFieldSpecified;

        private string nomeBeneficiarioField;

        private string numeroCNSField;

        private byte[] identificadorBeneficiarioField;

        private dm_simNao respostaSolicitacaoField;

        private ct_motivoGlosa[] motivosNegativaField;

        public string registroANS
        {
            get
            {
                return this.registroANSField;
            }
            set
            {
                this.registroANSField = value;
            }
        }

        public string numeroCarteira
        {
            get
            {
                return this.numeroCarteiraField;
            }
            set
            {
                this.numeroCarteiraField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime validadeCarteira
        {
            get
            {
                return this.validadeCarteiraField;
            }
            set
            {
                this.validadeCarteiraField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validadeCarteiraSpecified
        {
            get
            {
                return this.validadeCarteiraFieldSpecified;
            }
            set
            {
                this.validadeCarteiraFieldSpecified = value;
            }
        }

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

        public string numeroCNS
        {
            get
            {
                return this.numeroCNSField;
            }
            set
            {
                this.numeroCNSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] identificadorBeneficiario
        {
            get
            {
                return this.identificadorBeneficiarioField;
            }
            set
            {
                this.identificadorBeneficiarioField = value;
            }
        }

        public dm_simNao respostaSolicitacao
        {
            get
            {
                return this.respostaSolicitacaoField;
            }
            set
            {
                this.respostaSolicitacaoField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("motivoNegativa", IsNullable = false)]
        public ct_motivoGlosa[] motivosNegativa
        {
            get
            {
                return this.motivosNegativaField;
            }
            set
            {
                this.motivosNegativaField = value;
            }
        }
    }
}
#pragma warning restore CS1591
