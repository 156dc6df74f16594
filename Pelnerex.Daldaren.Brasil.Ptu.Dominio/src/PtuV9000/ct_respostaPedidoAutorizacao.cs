namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ct_respostaPedidoAutorizacao
    {

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOrigemBeneficiarioField;

        private ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private System.DateTime dataValidadeAutorizacaoField;

        private bool dataValidadeAutorizacaoFieldSpecified;

        private st_tpAutorizacao tpAutorizacaoField;

        private st_tpAcomodacao tpAcomodacaoField;

        private string numeroVersaoPTUField;

        private st_tpSexo tpSexoField;

        private bool tpSexoFieldSpecified;

        private string nrIdadeField;

        private string observacaoField;

        private string complementarResp1Field;

        private string complementarResp2Field;

        private string complementarResp3Field;

        private ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedidoField;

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
        public ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario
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
        public st_tpAcomodacao tpAcomodacao
        {
            get
            {
                return this.tpAcomodacaoField;
            }
            set
            {
                this.tpAcomodacaoField = value;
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
        public st_tpSexo tpSexo
        {
            get
            {
                return this.tpSexoField;
            }
            set
            {
                this.tpSexoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpSexoSpecified
        {
            get
            {
                return this.tpSexoFieldSpecified;
            }
            set
            {
                this.tpSexoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string nrIdade
        {
            get
            {
                return this.nrIdadeField;
            }
            set
            {
                this.nrIdadeField = value;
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
        public string complementarResp1
        {
            get
            {
                return this.complementarResp1Field;
            }
            set
            {
                this.complementarResp1Field = value;
            }
        }

        /// <remarks/>
        public string complementarResp2
        {
            get
            {
                return this.complementarResp2Field;
            }
            set
            {
                this.complementarResp2Field = value;
            }
        }

        /// <remarks/>
        public string complementarResp3
        {
            get
            {
                return this.complementarResp3Field;
            }
            set
            {
                this.complementarResp3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable = false)]
        public ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedido
        {
            get
            {
                return this.blocoServicoRespostaPedidoField;
            }
            set
            {
                this.blocoServicoRespostaPedidoField = value;
            }
        }
    }
}
