namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_servicoAceito
    {

        private ct_servico servicoField;

        private decimal quantidadeAutorizadaField;

        private bool quantidadeAutorizadaFieldSpecified;

        private st_idStatusOS idStatusField;

        private st_cdMensEspec[] mensagensErroField;

        private string descricaoMensagemEspecField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
