#pragma warning disable CS1591
using System.Linq;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30301
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas", IsNullable = false)]
    public class situacaoAutorizacaoWS
    {
        private cabecalhoTransacao cabecalhoField;

        private ct_situacaoAutorizacao situacaoAutorizacaoField;

        private string hashField;

        private Signature signatureField;

        /// <summary>
        /// Recupera mensagem de erro ou objeto com retorno das autorizações de serviço solicitadas caso exista na mensagem
        /// Substitutivo para situacaoAutorizacao.item (condicional)
        /// </summary>
        /// <param name="mensagemErro">Substitutivo para situacaoAutorizacao.item (condicional)</param>
        /// <param name="autorizacaoServico">Substitutivo para situacaoAutorizacao.item (condicional)</param>
        public void GetDados(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro = this.situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = this.situacaoAutorizacao.Item as ctm_autorizacaoServico;
        }

        /// <summary>
        /// Verifica se existe mensagem de erro ou negativa/glosa
        /// </summary>
        /// <param name="tabelaCodigo">Tabela de Procedimento a ser verificada</param>
        /// <param name="procedimentoCodigo">Código do Procedimento a ser verificado</param>
        /// <param name="motivoGlosa">Retorna a primeira glosa encontrada</param>
        public bool TemGlosa(
            int tabelaCodigo,
            string procedimentoCodigo,
            out ct_motivoGlosa motivoGlosa)
        {
            // 1. Verifica se existe mensagem de erro na raíz
            // ============================================
            ct_motivoGlosa item = situacaoAutorizacao.Item as ct_motivoGlosa;
            if (item != null)
            {
                motivoGlosa = item;
                return true;
            }

            ctm_autorizacaoServico autorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
            if (autorizacaoServico?.motivosNegativa != null)
            {
                motivoGlosa = autorizacaoServico.motivosNegativa.FirstOrDefault();
                return true;
            }

            // 2. Verifica se existe mensagem de negativa em algum serviço, dentro de uma autorizacao de serviço
            // =============================================================================================
            var motivoEmProcedimento =
                autorizacaoServico?.servicosAutorizados?.FirstOrDefault(x => x.procedimento.codigoTabela.ToInt() == tabelaCodigo && x.procedimento.codigoProcedimento == procedimentoCodigo);
            motivoGlosa =
                motivoEmProcedimento?.motivosNegativa?.FirstOrDefault();

            return motivoGlosa != null;
        }

        /// <summary>
        /// Cabeçalho do arquivo XML
        /// </summary>
        public cabecalhoTransacao cabecalho
        {
            get { return this.cabecalhoField; }
            set { this.cabecalhoField = value; }
        }
                /// <remarks/>
        public ct_situacaoAutorizacao situacaoAutorizacao
        {
            get { return this.situacaoAutorizacaoField; }
            set { this.situacaoAutorizacaoField = value; }
        }
        /// <summary>
        /// Hash da mensagem
        /// </summary>
        public string hash
        {
            get { return this.hashField; }
            set { this.hashField = value; }
        }

        /// <summary>
        /// Assinatura Digital do Prestador
        /// </summary>
        public Signature Signature
        {
            get { return this.signatureField; }
            set { this.signatureField = value; }
        }
    }
}
#pragma warning restore CS1591
