using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_servicoAceito
    {
        private ct_servico servicoField;

        private decimal quantidadeAutorizadaField;

        private bool quantidadeAutorizadaFieldSpecified;

        private st_idStatusOS idStatusField;

        private st_cdMensEspec[] mensagensErroField;

        private string descricaoMensagemEspecField;

        public ct_servico servico
        {
            get
            {
                return this.servicoField;
            }
            set
            {
                this.servicoField = value;
            }
        }

        public decimal quantidadeAutorizada
        {
            get
            {
                return this.quantidadeAutorizadaField;
            }
            set
            {
                this.quantidadeAutorizadaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantidadeAutorizadaSpecified
        {
            get
            {
                return this.quantidadeAutorizadaFieldSpecified;
            }
            set
            {
                this.quantidadeAutorizadaFieldSpecified = value;
            }
        }

        public st_idStatusOS idStatus
        {
            get
            {
                return this.idStatusField;
            }
            set
            {
                this.idStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("codMensagemErro", IsNullable = false)]
        public st_cdMensEspec[] mensagensErro
        {
            get
            {
                return this.mensagensErroField;
            }
            set
            {
                this.mensagensErroField = value;
            }
        }

        public string descricaoMensagemEspec
        {
            get
            {
                return this.descricaoMensagemEspecField;
            }
            set
            {
                this.descricaoMensagemEspecField = value;
            }
        }
    }
}
