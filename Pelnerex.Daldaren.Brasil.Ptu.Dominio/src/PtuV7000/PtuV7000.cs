namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_cabecalhoA1100 {
        
        private st_cdTrans codigoTransacaoField;
        
        private st_tpCliente tipoClienteField;
        
        private string codigoDaldarenSolicitanteField;
        
        public st_cdTrans codigoTransacao {
            get {
                return this.codigoTransacaoField;
            }
            set {
                this.codigoTransacaoField = value;
            }
        }
        
        public st_tpCliente tipoCliente {
            get {
                return this.tipoClienteField;
            }
            set {
                this.tipoClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_autorizacaoOrdemServico {
        
        private string codigoDaldarenSolicitanteField;
        
        private string numeroTransacaoDaldarenSolicitanteField;
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private System.DateTime dataValidadeAutorizacaoField;
        
        private bool dataValidadeAutorizacaoFieldSpecified;
        
        private string numeroVersaoPTUField;
        
        private string mensagemLivreField;
        
        private ct_blocoServicoAutorizacaoOrdemServicoRespostaPedidoServico[] blocoServicoAutorizacaoOrdemServicoField;
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoDaldarenSolicitante {
            get {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dataValidadeAutorizacao {
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool dataValidadeAutorizacaoSpecified {
            get {
                return this.dataValidadeAutorizacaoFieldSpecified;
            }
            set {
                this.dataValidadeAutorizacaoFieldSpecified = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        public string mensagemLivre {
            get {
                return this.mensagemLivreField;
            }
            set {
                this.mensagemLivreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItem("respostaPedidoServico", IsNullable = false)]
        public ct_blocoServicoAutorizacaoOrdemServicoRespostaPedidoServico[] blocoServicoAutorizacaoOrdemServico {
            get {
                return this.blocoServicoAutorizacaoOrdemServicoField;
            }
            set {
                this.blocoServicoAutorizacaoOrdemServicoField = value;
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_respostaPedidoServico {
        
        private ct_respostaPedidoServicoServico servicoField;
        
        private decimal quantidadeAutorizadaField;
        
        private bool quantidadeAutorizadaFieldSpecified;
        
        private ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificasField;
        
        public ct_respostaPedidoServicoServico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        public decimal quantidadeAutorizada {
            get {
                return this.quantidadeAutorizadaField;
            }
            set {
                this.quantidadeAutorizadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool quantidadeAutorizadaSpecified {
            get {
                return this.quantidadeAutorizadaFieldSpecified;
            }
            set {
                this.quantidadeAutorizadaFieldSpecified = value;
            }
        }
        
        public ct_respostaPedidoServicoMensagensEspecificas mensagensEspecificas {
            get {
                return this.mensagensEspecificasField;
            }
            set {
                this.mensagensEspecificasField = value;
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_comunicacaoInternacaoAlta {
        
        private string numeroTransacaoPrestadoraField;
        
        private ct_comunicacaoInternacaoAltaIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        private st_simNao idRNField;
        
        private System.DateTime dataEventoField;
        
        private st_tpEvento tpEventoField;
        
        private string motivoEncerramentoField;
        
        private st_tpInternacao tpInternacaoField;
        
        private bool tpInternacaoFieldSpecified;
        
        private string tokenField;
        
        private string numeroVersaoPTUField;
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        public ct_comunicacaoInternacaoAltaIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                this.dataEventoField = value;
            }
        }
        
        public st_tpEvento tpEvento {
            get {
                return this.tpEventoField;
            }
            set {
                this.tpEventoField = value;
            }
        }
        
        public string motivoEncerramento {
            get {
                return this.motivoEncerramentoField;
            }
            set {
                this.motivoEncerramentoField = value;
            }
        }
        
        public st_tpInternacao tpInternacao {
            get {
                return this.tpInternacaoField;
            }
            set {
                this.tpInternacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool tpInternacaoSpecified {
            get {
                return this.tpInternacaoFieldSpecified;
            }
            set {
                this.tpInternacaoFieldSpecified = value;
            }
        }
        
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_respostaStatusTransacao {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private st_tpIdentificadorConfirmacao tpIdentificadorConfirmacaoField;
        
        private System.DateTime dataValidadeAutorizacaoField;
        
        private bool dataValidadeAutorizacaoFieldSpecified;
        
        private string numeroVersaoPTUField;
        
        private st_tpSexo tpSexoField;
        
        private bool tpSexoFieldSpecified;
        
        private System.DateTime dtNascField;
        
        private bool dtNascFieldSpecified;
        
        private string observacaoField;
        
        private ct_blocoServicoRespostaStatusRespostaPedidoServico[] blocoServicoRespostaPedidoField;
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        public st_tpIdentificadorConfirmacao tpIdentificadorConfirmacao {
            get {
                return this.tpIdentificadorConfirmacaoField;
            }
            set {
                this.tpIdentificadorConfirmacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dataValidadeAutorizacao {
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool dataValidadeAutorizacaoSpecified {
            get {
                return this.dataValidadeAutorizacaoFieldSpecified;
            }
            set {
                this.dataValidadeAutorizacaoFieldSpecified = value;
            }
        }
        
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }
        
        public st_tpSexo tpSexo {
            get {
                return this.tpSexoField;
            }
            set {
                this.tpSexoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool tpSexoSpecified {
            get {
                return this.tpSexoFieldSpecified;
            }
            set {
                this.tpSexoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dtNasc {
            get {
                return this.dtNascField;
            }
            set {
                this.dtNascField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool dtNascSpecified {
            get {
                return this.dtNascFieldSpecified;
            }
            set {
                this.dtNascFieldSpecified = value;
            }
        }
        
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItem("respostaPedidoServico", IsNullable = false)]
        public ct_blocoServicoRespostaStatusRespostaPedidoServico[] blocoServicoRespostaPedido {
            get {
                return this.blocoServicoRespostaPedidoField;
            }
            set {
                this.blocoServicoRespostaPedidoField = value;
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_gruposBeneficiarios {
        
        private string naoRepassadoField;
        
        private string repassadoOutraDaldarenField;
        
        private string recebidoOutraDaldarenField;
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string naoRepassado {
            get {
                return this.naoRepassadoField;
            }
            set {
                this.naoRepassadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string repassadoOutraDaldaren {
            get {
                return this.repassadoOutraDaldarenField;
            }
            set {
                this.repassadoOutraDaldarenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string recebidoOutraDaldaren {
            get {
                return this.recebidoOutraDaldarenField;
            }
            set {
                this.recebidoOutraDaldarenField = value;
            }
        }
    }
}

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
    public class ct_erroInesperado {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOrigemBeneficiarioField;
        
        private st_codigoErro codigoMensagemExcecaoField;
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(DataType = "integer")]
        public string numeroTransacaoOrigemBeneficiario {
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        public st_codigoErro codigoMensagemExcecao {
            get {
                return this.codigoMensagemExcecaoField;
            }
            set {
                this.codigoMensagemExcecaoField = value;
            }
        }
    }
}
