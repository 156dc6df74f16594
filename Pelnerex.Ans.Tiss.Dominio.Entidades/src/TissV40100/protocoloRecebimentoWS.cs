namespace Pelnerex.Ans.Tiss.Dominio.Entidades.TissV40100
{
    /// <summary>
    ///     Observação: o Protocolo de recebimento do lote é a resposta da ANS para os prestadores e informa se o recebimento da mensagem de envio
    ///     do lote de guias foi recebida com sucesso. A mensagem de retorno da ANS contém o número do protocolo que será utilizado nas mensagens de
    ///     serviços como a do demonstrativo de análise de contas, recursos de glosas, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true,
        Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas",
        IsNullable = false)]
    public class protocoloRecebimentoWS
    {
        private cabecalhoTransacao cabecalhoField;

        private ct_recebimentoLote recebimentoLoteField;

        private string hashField;

        private Signature signatureField;

        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_protocoloRecebimento protocoloRecebimento)
        {
            mensagemErro          = recebimentoLote.Item as ct_motivoGlosa;
            protocoloRecebimento = recebimentoLote.Item as ct_protocoloRecebimento;
        }

        /// <remarks />
        public cabecalhoTransacao cabecalho
        {
            get { return cabecalhoField; }
            set { cabecalhoField = value; }
        }

        /// <remarks />
        public ct_recebimentoLote recebimentoLote
        {
            get { return recebimentoLoteField; }
            set { recebimentoLoteField = value; }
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
