#pragma warning disable CS1591

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public class cabecalhoTransacao
    {
        private cabecalhoTransacaoIdentificacaoTransacao identificacaoTransacaoField;

        private dm_tipoGlosa falhaNegocioField;

        private bool falhaNegocioFieldSpecified;

        private cabecalhoTransacaoOrigem origemField;

        private cabecalhoTransacaoDestino destinoField;

        private dm_versao padraoField;

        private ct_loginSenha loginSenhaPrestadorField;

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
}
#pragma warning restore CS1591
