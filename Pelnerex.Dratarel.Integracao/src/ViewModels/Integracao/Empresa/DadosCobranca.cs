using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    /// <summary>
    /// The company's billing statement: its invoices, totals per kind and, per beneficiary, the
    /// guides and the dental receipts/expenses billed.
    /// </summary>
    public class DadosCobranca
    {
        public string NomeContratante { get; set; }
        public string CpfCnpj { get; set; }

        [XmlElement("Faturas")]
        public FaturaCobranca[] Faturas { get; set; }

        [XmlElement("TotaisContratante")]
        public TotalContratante[] TotaisContratante { get; set; }

        [XmlElement("Beneficiarios")]
        public BeneficiarioCobranca[] Beneficiarios { get; set; }
    }
}
