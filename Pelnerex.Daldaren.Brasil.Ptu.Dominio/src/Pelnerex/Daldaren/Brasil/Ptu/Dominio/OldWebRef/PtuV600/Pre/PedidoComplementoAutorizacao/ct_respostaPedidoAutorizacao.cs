namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.OldWebRef.PtuV600.Pre.PedidoComplementoAutorizacao {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ct_respostaPedidoAutorizacao
    {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        private System.DateTime dataValidadeAutorizacaoField;
        
        private bool dataValidadeAutorizacaoFieldSpecified;
        
        private st_tpAutorizacao tpAutorizacaoField;
        
        private st_tpAcomodacao tpAcomodacaoField;
        
        private st_versaoPTU numeroVersaoPTUField;
        
        private st_tpSexo tpSexoField;
        
        private bool tpSexoFieldSpecified;
        
        private System.DateTime dtNascField;
        
        private bool dtNascFieldSpecified;
        
        private string observacaoField;
        
        private ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico[] blocoServicoRespostaPedidoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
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
        public st_versaoPTU numeroVersaoPTU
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtNasc
        {
            get
            {
                return this.dtNascField;
            }
            set
            {
                this.dtNascField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtNascSpecified
        {
            get
            {
                return this.dtNascFieldSpecified;
            }
            set
            {
                this.dtNascFieldSpecified = value;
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
        [System.Xml.Serialization.XmlArrayItemAttribute("respostaPedidoServico", IsNullable=false)]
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
