using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30201.SolicitacaoProcedimento
{

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class ct_contratadoDados
    {

        private string itemField;

        private ItemChoiceType1 itemElementNameField;

        private string nomeContratadoField;

        [XmlElementAttribute("cnpjContratado", typeof(string))]
        [XmlElementAttribute("codigoPrestadorNaOperadora", typeof(string))]
        [XmlElementAttribute("cpfContratado", typeof(string))]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        public string nomeContratado
        {
            get
            {
                return this.nomeContratadoField;
            }
            set
            {
                this.nomeContratadoField = value;
            }
        }
    }
}
