using System.Xml.Serialization;

#pragma warning disable CS1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico : ct_respostaPedidoServico
    {

        private st_idAutoriz indicaAutorizacaoField;

        public st_idAutoriz indicaAutorizacao
        {
            get
            {
                return this.indicaAutorizacaoField;
            }
            set
            {
                this.indicaAutorizacaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_pedidoComplementoAutorizacao
    {

        private string numeroTransacaoPrestadoraField;

        private string numeroTransacaoOriginalPrestadoraField;

        private ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;

        private ct_identificacaoPrestador prestadorRequisitanteField;

        private ct_identificacaoPrestador prestadorField;

        private st_cdEspec codigoEspecialidadeMedicaField;

        private bool codigoEspecialidadeMedicaFieldSpecified;

        private string numeroVersaoPTUField;

        private st_tpSexo tpSexoField;

        private bool tpSexoFieldSpecified;

        private string nrIdadeField;

        private st_simNao idAnexoField;

        private string observacaoField;

        private string indicacaoClinicaField;

        private st_simNao idLiminarField;

        private string protocoloAtendimentoField;

        private string tokenField;

        private st_tpAcomodacao tpAcomodacaoField;

        private ct_pedidoServico[] blocoServicoPedidoField;

        private ct_dadosAnexoOPME dadosAnexoOPMEField;

        private ct_dadosAnexoQuimio dadosAnexoQuimioField;

        private ct_dadosAnexoRadio dadosAnexoRadioField;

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

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string numeroTransacaoOriginalPrestadora
        {
            get
            {
                return this.numeroTransacaoOriginalPrestadoraField;
            }
            set
            {
                this.numeroTransacaoOriginalPrestadoraField = value;
            }
        }

        public ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario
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

        public ct_identificacaoPrestador prestadorRequisitante
        {
            get
            {
                return this.prestadorRequisitanteField;
            }
            set
            {
                this.prestadorRequisitanteField = value;
            }
        }

        public ct_identificacaoPrestador prestador
        {
            get
            {
                return this.prestadorField;
            }
            set
            {
                this.prestadorField = value;
            }
        }

        public st_cdEspec codigoEspecialidadeMedica
        {
            get
            {
                return this.codigoEspecialidadeMedicaField;
            }
            set
            {
                this.codigoEspecialidadeMedicaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoEspecialidadeMedicaSpecified
        {
            get
            {
                return this.codigoEspecialidadeMedicaFieldSpecified;
            }
            set
            {
                this.codigoEspecialidadeMedicaFieldSpecified = value;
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

        public st_simNao idAnexo
        {
            get
            {
                return this.idAnexoField;
            }
            set
            {
                this.idAnexoField = value;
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

        public string indicacaoClinica
        {
            get
            {
                return this.indicacaoClinicaField;
            }
            set
            {
                this.indicacaoClinicaField = value;
            }
        }

        public st_simNao idLiminar
        {
            get
            {
                return this.idLiminarField;
            }
            set
            {
                this.idLiminarField = value;
            }
        }

        public string protocoloAtendimento
        {
            get
            {
                return this.protocoloAtendimentoField;
            }
            set
            {
                this.protocoloAtendimentoField = value;
            }
        }

        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }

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

        [System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable = false)]
        public ct_pedidoServico[] blocoServicoPedido
        {
            get
            {
                return this.blocoServicoPedidoField;
            }
            set
            {
                this.blocoServicoPedidoField = value;
            }
        }

        public ct_dadosAnexoOPME dadosAnexoOPME
        {
            get
            {
                return this.dadosAnexoOPMEField;
            }
            set
            {
                this.dadosAnexoOPMEField = value;
            }
        }

        public ct_dadosAnexoQuimio dadosAnexoQuimio
        {
            get
            {
                return this.dadosAnexoQuimioField;
            }
            set
            {
                this.dadosAnexoQuimioField = value;
            }
        }

        public ct_dadosAnexoRadio dadosAnexoRadio
        {
            get
            {
                return this.dadosAnexoRadioField;
            }
            set
            {
                this.dadosAnexoRadioField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario
    {

        private byte[] identificacaoBiometricaField;
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] identificacaoBiometrica
        {
            get
            {
                return this.identificacaoBiometricaField;
            }
            set
            {
                this.identificacaoBiometricaField = value;
            }
        }

    }
}

#pragma warning restore CS1591
