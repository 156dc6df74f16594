using System.Xml.Serialization;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    /// <summary>
    /// The contractor company's receivables for a month: its titles, as in the payer's reply.
    /// </summary>
    public class RespostaFinanceiro
    {
        public string CpfCnpjContratante { get; set; }
        public string NomeContratante { get; set; }
        public string MesAnoPagamento { get; set; }

        [XmlElement("Titulos")]
        public Titulos[] Titulos { get; set; }
    }
}
