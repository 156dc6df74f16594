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
    public class reciboCancelaGuiaWS
    {
        private cabecalhoTransacao cabecalhoField;

        private ct_reciboCancelaGuia reciboCancelaGuiaField;

        private string hashField;

        private Signature signatureField;

        /// <summary>
        ///     Método que retorna os dados da 'ct_reciboCancelaGuia'
        /// </summary>
        /// <param name="mensagemErro">ct_motivoGlosa trata de possível erro por parte da mensagem original</param>
        /// <param name="reciboGuia">ct_guiaCancelamentoRecibo recibo do cancelamento da guia</param>
        public void GetDados(out ct_motivoGlosa mensagemErro, out ct_guiaCancelamentoRecibo reciboGuia)
        {
            mensagemErro      = reciboCancelaGuia.Item as ct_motivoGlosa;
            reciboGuia = reciboCancelaGuia.Item as ct_guiaCancelamentoRecibo;
        }


        /// <remarks />
        public cabecalhoTransacao cabecalho
        {
            get { return cabecalhoField; }
            set { cabecalhoField = value; }
        }

        /// <remarks />
        public ct_reciboCancelaGuia reciboCancelaGuia
        {
            get { return reciboCancelaGuiaField; }
            set { reciboCancelaGuiaField = value; }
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
