using System.Xml.Serialization;

#pragma warning disable CS1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class pedidoComplementoAutorizacaoWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_pedidoComplementoAutorizacao pedidoComplementoAutorizacaoField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_pedidoComplementoAutorizacao pedidoComplementoAutorizacao
        {
            get
            {
                return this.pedidoComplementoAutorizacaoField;
            }
            set
            {
                this.pedidoComplementoAutorizacaoField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class respostaPedidoAutorizacaoWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_respostaPedidoAutorizacao respostaPedidoAutorizacaoField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_respostaPedidoAutorizacao respostaPedidoAutorizacao
        {
            get
            {
                return this.respostaPedidoAutorizacaoField;
            }
            set
            {
                this.respostaPedidoAutorizacaoField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class pedidoInsistenciaWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_pedidoInsistencia pedidoInsistenciaField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_pedidoInsistencia pedidoInsistencia
        {
            get
            {
                return this.pedidoInsistenciaField;
            }
            set
            {
                this.pedidoInsistenciaField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class confirmacaoWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_confirmacao confirmacaoField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_confirmacao confirmacao
        {
            get
            {
                return this.confirmacaoField;
            }
            set
            {
                this.confirmacaoField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class respostaAuditoriaWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_respostaAuditoria respostaAuditoriaField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_respostaAuditoria respostaAuditoria
        {
            get
            {
                return this.respostaAuditoriaField;
            }
            set
            {
                this.respostaAuditoriaField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class cancelamentoWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_cancelamento cancelamentoField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_cancelamento cancelamento
        {
            get
            {
                return this.cancelamentoField;
            }
            set
            {
                this.cancelamentoField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class consultaDadosBeneficiarioWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_consultaDadosBeneficiario consultaDadosBeneficiarioField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_consultaDadosBeneficiario consultaDadosBeneficiario
        {
            get
            {
                return this.consultaDadosBeneficiarioField;
            }
            set
            {
                this.consultaDadosBeneficiarioField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class respostaConsultaDadosBeneficiarioWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_respostaConsultaDadosBeneficiario respostaConsultaDadosBeneficiarioField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_respostaConsultaDadosBeneficiario respostaConsultaDadosBeneficiario
        {
            get
            {
                return this.respostaConsultaDadosBeneficiarioField;
            }
            set
            {
                this.respostaConsultaDadosBeneficiarioField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class consultaDadosPrestadorWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_consultaDadosPrestador consultaDadosPrestadorField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_consultaDadosPrestador consultaDadosPrestador
        {
            get
            {
                return this.consultaDadosPrestadorField;
            }
            set
            {
                this.consultaDadosPrestadorField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
                set
            {
                this.hashField = value;
            }
        }
    }    
        
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
    public partial class respostaConsultaDadosPrestadorWS
    {

        private ct_cabecalhoTransacao cabecalhoTransacaoField;

        private ct_respostaConsultaDadosPrestador respostaConsultaDadosPrestadorField;

        private string hashField;

        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get
            {
                return this.cabecalhoTransacaoField;
            }
            set
            {
                this.cabecalhoTransacaoField = value;
            }
        }

        public ct_respostaConsultaDadosPrestador respostaConsultaDadosPrestador
        {
            get
            {
                return this.respostaConsultaDadosPrestadorField;
            }
            set
            {
                this.respostaConsultaDadosPrestadorField = value;
            }
        }

        public string hash
        {
            get
            {
                return this.hashField;
            }
            set
            {
                this.hashField = value;
            }
        }
    }
}

#pragma warning restore CS1591
