using System.Linq;

namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100
{
    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
        Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas",
        IsNullable = false)]
    public class situacaoAutorizacaoWS
    {
        private cabecalhoTransacao cabecalhoField;

        private ct_situacaoAutorizacao situacaoAutorizacaoField;

        private string hashField;

        private Signature signatureField;

        public void GetDadosAutorizacaoInternacao(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoInternacao autorizacaoInternacao)
        {
            mensagemErro          = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoInternacao = situacaoAutorizacao.Item as ctm_autorizacaoInternacao;
        }

        public void GetDadosAutorizacaoServico(out ct_motivoGlosa mensagemErro, out ctm_autorizacaoServico autorizacaoServico)
        {
            mensagemErro      = situacaoAutorizacao.Item as ct_motivoGlosa;
            autorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
        }

        /// <summary>
        ///     Tag 'motivosNegativa' trata quando todo o lote sofre uma glosa | glosa em 'ctm_autorizacaoServico'
        ///     Quando a guarda é aprovada < sem glosa do mesmo > não tem glosa, mas cada procedimento enviado pode ter negativa
        ///     Logo é possível enviar 0..n procedimentos, o que quero é ver se o procedimento em questão teve alguma glosa
        /// </summary>
        /// <param name="tabelaCodigo">Tabela Ex:. 22</param>
        /// <param name="procedimentoCodigo">Código do procedimento</param>
        /// <param name="motivoGlosa">Glosa</param>
        /// <returns>Retorna 'true' se houve ocorrência de glosa, caso contrário 'false'</returns>
        public bool TemGlosa(int tabelaCodigo, string procedimentoCodigo, out ct_motivoGlosa motivoGlosa)
        {
            // Erro devido à autorização
            var ctMotivoGlosa = situacaoAutorizacao.Item as ct_motivoGlosa;
            if (ctMotivoGlosa != null)
            {
                motivoGlosa = ctMotivoGlosa;
                return true;
            }

            // Erro no serviço
            var ctmAutorizacaoServico = situacaoAutorizacao.Item as ctm_autorizacaoServico;
            if (ctmAutorizacaoServico?.motivosNegativa != null)
            {
                motivoGlosa = new ct_motivoGlosa
                {
                    codigoGlosa = ctmAutorizacaoServico.motivosNegativa.FirstOrDefault()
                };
                return true;
            }

            // Erros nos procedimentos
            var ctProcedimentoAutorizado = ctmAutorizacaoServico?.servicosAutorizados?.FirstOrDefault(x =>
                Util.ToInt(x.procedimento.codigoTabela) == tabelaCodigo &&
                x.procedimento.codigoProcedimento == procedimentoCodigo);
            motivoGlosa = ctProcedimentoAutorizado?.motivosNegativa?.FirstOrDefault();

            return motivoGlosa != null;
        }

        /// <remarks />
        public cabecalhoTransacao cabecalho
        {
            get { return cabecalhoField; }
            set { cabecalhoField = value; }
        }

        /// <remarks />
        public ct_situacaoAutorizacao situacaoAutorizacao
        {
            get { return situacaoAutorizacaoField; }
            set { situacaoAutorizacaoField = value; }
        }

        /// <remarks />
        public string hash
        {
            get { return hashField; }
            set { hashField = value; }
        }

        /// <remarks />
        public Signature Signature
        {
            get { return signatureField; }
            set { signatureField = value; }
        }
    }
}
