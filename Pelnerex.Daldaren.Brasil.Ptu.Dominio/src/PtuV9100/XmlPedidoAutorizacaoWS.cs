#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100 {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00", IsNullable=false)]
    public class pedidoAutorizacaoWS {
        
        private ct_cabecalhoTransacao cabecalhoTransacaoField;
        
        private ct_pedidoAutorizacao pedidoAutorizacaoField;
        
        private string hashField;
        
        public ct_cabecalhoTransacao cabecalhoTransacao {
            get {
                return this.cabecalhoTransacaoField;
            }
            set {
                this.cabecalhoTransacaoField = value;
            }
        }
        
        public ct_pedidoAutorizacao pedidoAutorizacao {
            get {
                return this.pedidoAutorizacaoField;
            }
            set {
                this.pedidoAutorizacaoField = value;
            }
        }
        
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_cabecalhoTransacao {
        
        private st_cdTrans codigoTransacaoField;
        
        private string codigoDaldarenPrestadoraField;
        
        private string codigoDaldarenOrigemBeneficiarioField;
        
        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenPrestadora {
            get {
                return this.codigoDaldarenPrestadoraField;
            }
            set {
                this.codigoDaldarenPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenOrigemBeneficiario {
            get {
                return this.codigoDaldarenOrigemBeneficiarioField;
            }
            set {
                this.codigoDaldarenOrigemBeneficiarioField = value;
            }
        }
    }

    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V91_00")]
    public class ct_blocoServicosA1100 {
        
        private ct_servico servicoField;
        
        private decimal quantidadeServicoField;
        
        private st_IdRespWsd idRespostaWsdField;
        
        private st_cdMensEspec codigoMensagemEspecificaField;
        
        private bool codigoMensagemEspecificaFieldSpecified;
        
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        public decimal quantidadeServico {
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }
        
        public st_IdRespWsd idRespostaWsd {
            get {
                return this.idRespostaWsdField;
            }
            set {
                this.idRespostaWsdField = value;
            }
        }
        
        public st_cdMensEspec codigoMensagemEspecifica {
            get {
                return this.codigoMensagemEspecificaField;
            }
            set {
                this.codigoMensagemEspecificaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoMensagemEspecificaSpecified {
            get {
                return this.codigoMensagemEspecificaFieldSpecified;
            }
            set {
                this.codigoMensagemEspecificaFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
