namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200
{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_pedidoComplementoAutorizacao {
        
        private string numeroTransacaoPrestadoraField;
        
        private string numeroTransacaoOriginalPrestadoraField;
        
        private ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        private ct_identificacaoPrestadorSolicit prestadorSolicitanteField;
        
        private ct_identificacaoPrestadorExecutComp prestadorExecutanteField;
        
        private string numeroVersaoPTUField;
        
        private string observacaoField;
        
        private string indicacaoClinicaField;
        
        private st_simNao idLiminarField;
        
        private string protocoloAtendimentoField;
        
        private string tokenField;
        
        private st_tpAcomodacao tpAcomodacaoField;
        
        private string complementar1Field;
        
        private string complementar2Field;
        
        private string IndicadorRecursoProprioField;
        
        private ct_pedidoServico[] blocoServicoPedidoField;
        
        private ct_dadosAnexoOPME dadosAnexoOPMEField;
        
        private ct_dadosAnexoQuimio dadosAnexoQuimioField;
        
        private ct_dadosAnexoRadio dadosAnexoRadioField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoPrestadora {
            get {
                return this.numeroTransacaoPrestadoraField;
            }
            set {
                this.numeroTransacaoPrestadoraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOriginalPrestadora {
            get {
                return this.numeroTransacaoOriginalPrestadoraField;
            }
            set {
                this.numeroTransacaoOriginalPrestadoraField = value;
            }
        }
        
        public ct_pedidoComplementoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario {
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        public ct_identificacaoPrestadorSolicit prestadorSolicitante {
            get {
                return this.prestadorSolicitanteField;
            }
            set {
                this.prestadorSolicitanteField = value;
            }
        }
        
        public ct_identificacaoPrestadorExecutComp prestadorExecutante {
            get {
                return this.prestadorExecutanteField;
            }
            set {
                this.prestadorExecutanteField = value;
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
        
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        public string indicacaoClinica {
            get {
                return this.indicacaoClinicaField;
            }
            set {
                this.indicacaoClinicaField = value;
            }
        }
        
        public st_simNao idLiminar {
            get {
                return this.idLiminarField;
            }
            set {
                this.idLiminarField = value;
            }
        }
        
        public string protocoloAtendimento {
            get {
                return this.protocoloAtendimentoField;
            }
            set {
                this.protocoloAtendimentoField = value;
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
        
        public st_tpAcomodacao tpAcomodacao {
            get {
                return this.tpAcomodacaoField;
            }
            set {
                this.tpAcomodacaoField = value;
            }
        }
        
        public string complementar1 {
            get {
                return this.complementar1Field;
            }
            set {
                this.complementar1Field = value;
            }
        }
        
        public string complementar2 {
            get {
                return this.complementar2Field;
            }
            set {
                this.complementar2Field = value;
            }
        }
        
        public string IndicadorRecursoProprio {
            get {
                return this.IndicadorRecursoProprioField;
            }
            set {
                this.IndicadorRecursoProprioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoPedido {
            get {
                return this.blocoServicoPedidoField;
            }
            set {
                this.blocoServicoPedidoField = value;
            }
        }
        
        public ct_dadosAnexoOPME dadosAnexoOPME {
            get {
                return this.dadosAnexoOPMEField;
            }
            set {
                this.dadosAnexoOPMEField = value;
            }
        }
        
        public ct_dadosAnexoQuimio dadosAnexoQuimio {
            get {
                return this.dadosAnexoQuimioField;
            }
            set {
                this.dadosAnexoQuimioField = value;
            }
        }
        
        public ct_dadosAnexoRadio dadosAnexoRadio {
            get {
                return this.dadosAnexoRadioField;
            }
            set {
                this.dadosAnexoRadioField = value;
            }
        }
    }
}
