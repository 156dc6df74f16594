namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_respostaOrdemServico
    {

        private string numeroTransacaoDaldarenSolicitanteField;

        private string codigoDaldarenSolicitanteField;

        private string numeroTransacaoPrestadoraField;

        private ct_identificacaoBeneficiario identificacaoBeneficiarioField;

        private string numeroVersaoPTUField;

        private string observacaoField;

        private ct_servicoAceito[] blocoServicoAceitoField;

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
