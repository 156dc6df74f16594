using System;
using System.Xml.Serialization;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30302
{
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cabecalhoTransacao {

        private cabecalhoTransacaoIdentificacaoTransacao identificacaoTransacaoField;

        private dm_tipoGlosa falhaNegocioField;

        private bool falhaNegocioFieldSpecified;

        private cabecalhoTransacaoOrigem origemField;

        private cabecalhoTransacaoDestino destinoField;

        private dm_versao padraoField;

        private ct_loginSenha loginSenhaPrestadorField;

        /// <remarks />
        public cabecalhoTransacaoIdentificacaoTransacao identificacaoTransacao
        {
            get
            {
                return this.identificacaoTransacaoField;
            }
            set
            {
                this.identificacaoTransacaoField = value;
            }
        }

        /// <remarks />
        public dm_tipoGlosa falhaNegocio
        {
            get
            {
                return this.falhaNegocioField;
            }
            set
            {
                this.falhaNegocioField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool falhaNegocioSpecified
        {
            get
            {
                return this.falhaNegocioFieldSpecified;
            }
            set
            {
                this.falhaNegocioFieldSpecified = value;
            }
        }

        /// <remarks />
        public cabecalhoTransacaoOrigem origem
        {
            get
            {
                return this.origemField;
            }
            set
            {
                this.origemField = value;
            }
        }

        /// <remarks />
        public cabecalhoTransacaoDestino destino
        {
            get
            {
                return this.destinoField;
            }
            set
            {
                this.destinoField = value;
            }
        }

        /// <remarks />
        public dm_versao Padrao
        {
            get
            {
                return this.padraoField;
            }
            set
            {
                this.padraoField = value;
            }
        }

        /// <remarks />
        public ct_loginSenha loginSenhaPrestador
        {
            get
            {
                return this.loginSenhaPrestadorField;
            }
            set
            {
                this.loginSenhaPrestadorField = value;
            }
        }
    }

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cabecalhoTransacaoIdentificacaoTransacao {
        
        private dm_tipoTransacao tipoTransacaoField;
        
        private string sequencialTransacaoField;
        
        private System.DateTime dataRegistroTransacaoField;
        
        private System.DateTime horaRegistroTransacaoField;
        
        /// <remarks/>
        public dm_tipoTransacao tipoTransacao {
            get {
                return this.tipoTransacaoField;
            }
            set {
                this.tipoTransacaoField = value;
            }
        }
        
        /// <remarks/>
        public string sequencialTransacao {
            get {
                return this.sequencialTransacaoField;
            }
            set {
                this.sequencialTransacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataRegistroTransacao {
            get {
                return this.dataRegistroTransacaoField;
            }
            set {
                this.dataRegistroTransacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime horaRegistroTransacao {
            get {
                return this.horaRegistroTransacaoField;
            }
            set {
                this.horaRegistroTransacaoField = value;
            }
        }
    }
}
