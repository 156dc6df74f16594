namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_respostaAuditoria
    {

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private System.DateTime dataValidadeAutorizacaoField;

        private bool dataValidadeAutorizacaoFieldSpecified;

        private st_tpAutorizacao tpAutorizacaoField;

        private string numeroVersaoPTUField;

        private string mensagemLivreField;

        private ct_blocoServicoRespostaAuditoriaRespostaPedidoServico[] blocoServicoRespostaAuditoriaField;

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
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario
        {
            get
            {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set
            {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dataValidadeAutorizacao
        {
            get
            {
                return this.dataValidadeAutorizacaoField;
            }
            set
            {
                this.dataValidadeAutorizacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataValidadeAutorizacaoSpecified
        {
            get
            {
                return this.dataValidadeAutorizacaoFieldSpecified;
            }
            set
            {
                this.dataValidadeAutorizacaoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public st_tpAutorizacao tpAutorizacao
        {
            get
            {
                return this.tpAutorizacaoField;
            }
            set
            {
                this.tpAutorizacaoField = value;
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
        public string mensagemLivre
        {
            get
            {
                return this.mensagemLivreField;
            }
            set
            {
                this.mensagemLivreField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable = false)]
        public ct_blocoServicoRespostaAuditoriaRespostaPedidoServico[] blocoServicoRespostaAuditoria
        {
            get
            {
                return this.blocoServicoRespostaAuditoriaField;
            }
            set
            {
                this.blocoServicoRespostaAuditoriaField = value;
            }
        }
    }
}
