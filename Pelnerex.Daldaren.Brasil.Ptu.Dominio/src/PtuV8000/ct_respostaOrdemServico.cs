namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_respostaOrdemServico
    {

        private string numeroTransacaoDaldarenSolicitanteField;

        private string codigoDaldarenSolicitanteField;

        private string numeroTransacaoPrestadoraField;

        private ct_identificacaoBeneficiario identificacaoBeneficiarioField;

        private string numeroVersaoPTUField;

        private string observacaoField;

        private ct_servicoAceito[] blocoServicoAceitoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoDaldarenSolicitante
        {
            get
            {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set
            {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string codigoDaldarenSolicitante
        {
            get
            {
                return this.codigoDaldarenSolicitanteField;
            }
            set
            {
                this.codigoDaldarenSolicitanteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoPrestadora
        {
            get
            {
                return this.numeroTransacaoPrestadoraField;
            }
            set
            {
                this.numeroTransacaoPrestadoraField = value;
            }
        }

        /// <remarks/>
        public ct_identificacaoBeneficiario identificacaoBeneficiario
        {
            get
            {
                return this.identificacaoBeneficiarioField;
            }
            set
            {
                this.identificacaoBeneficiarioField = value;
            }
        }

        /// <remarks/>
        public string numeroVersaoPTU
        {
            get
            {
                return this.numeroVersaoPTUField;
            }
            set
            {
                this.numeroVersaoPTUField = value;
            }
        }

        /// <remarks/>
        public string observacao
        {
            get
            {
                return this.observacaoField;
            }
            set
            {
                this.observacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("servicoAceito", IsNullable = false)]
        public ct_servicoAceito[] blocoServicoAceito
        {
            get
            {
                return this.blocoServicoAceitoField;
            }
            set
            {
                this.blocoServicoAceitoField = value;
            }
        }
    }
}
