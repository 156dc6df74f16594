namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V90_00")]
    public partial class ct_pedidoServico 
    {

        private ct_servico servicoField;

        private decimal quantidadeServicoField;

        private string descricaoServicoField;

        private decimal valorField;

        private bool valorFieldSpecified;

        private string codigoAnvisaField;

        private string referenciaMaterialFabricanteField;

        private st_tpAnexo tpAnexoField;

        private System.DateTime dataProvField;

        private bool dataProvFieldSpecified;

        private decimal totalDosagemField;

        private bool totalDosagemFieldSpecified;

        private string unMedicamentoField;

        private st_cdViaAdmin cdViaAdminField;

        private bool cdViaAdminFieldSpecified;

        private string qtFrequenciaField;

        private st_tpOrdem tpOrdemField;

        private bool tpOrdemFieldSpecified;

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
        public decimal quantidadeServico
        {
            get
            {
                return this.quantidadeServicoField;
            }
            set
            {
                this.quantidadeServicoField = value;
            }
        }

        /// <remarks/>
        public string descricaoServico
        {
            get
            {
                return this.descricaoServicoField;
            }
            set
            {
                this.descricaoServicoField = value;
            }
        }

        /// <remarks/>
        public decimal valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorSpecified
        {
            get
            {
                return this.valorFieldSpecified;
            }
            set
            {
                this.valorFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string codigoAnvisa
        {
            get
            {
                return this.codigoAnvisaField;
            }
            set
            {
                this.codigoAnvisaField = value;
            }
        }

        /// <remarks/>
        public string referenciaMaterialFabricante
        {
            get
            {
                return this.referenciaMaterialFabricanteField;
            }
            set
            {
                this.referenciaMaterialFabricanteField = value;
            }
        }

        /// <remarks/>
        public st_tpAnexo tpAnexo
        {
            get
            {
                return this.tpAnexoField;
            }
            set
            {
                this.tpAnexoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime dataProv
        {
            get
            {
                return this.dataProvField;
            }
            set
            {
                this.dataProvField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataProvSpecified
        {
            get
            {
                return this.dataProvFieldSpecified;
            }
            set
            {
                this.dataProvFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal totalDosagem
        {
            get
            {
                return this.totalDosagemField;
            }
            set
            {
                this.totalDosagemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalDosagemSpecified
        {
            get
            {
                return this.totalDosagemFieldSpecified;
            }
            set
            {
                this.totalDosagemFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string unMedicamento
        {
            get
            {
                return this.unMedicamentoField;
            }
            set
            {
                this.unMedicamentoField = value;
            }
        }

        /// <remarks/>
        public st_cdViaAdmin cdViaAdmin
        {
            get
            {
                return this.cdViaAdminField;
            }
            set
            {
                this.cdViaAdminField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdViaAdminSpecified
        {
            get
            {
                return this.cdViaAdminFieldSpecified;
            }
            set
            {
                this.cdViaAdminFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string qtFrequencia
        {
            get
            {
                return this.qtFrequenciaField;
            }
            set
            {
                this.qtFrequenciaField = value;
            }
        }

        /// <remarks/>
        public st_tpOrdem tpOrdem
        {
            get
            {
                return this.tpOrdemField;
            }
            set
            {
                this.tpOrdemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpOrdemSpecified
        {
            get
            {
                return this.tpOrdemFieldSpecified;
            }
            set
            {
                this.tpOrdemFieldSpecified = value;
            }
        }
    }
}
