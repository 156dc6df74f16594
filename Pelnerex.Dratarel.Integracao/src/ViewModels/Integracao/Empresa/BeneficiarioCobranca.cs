/*
 * Models one beneficiary in a company billing statement. It holds the card, plan and
 * accommodation, and its repeated child elements hold the guides and the dental lines charged to
 * it.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Empresa
{
    public class BeneficiarioCobranca
    {
        public string NumeroCartao { get; set; }
        public string NomeBeneficiario { get; set; }
        public string Tipo { get; set; }
        public string DataCadastro { get; set; }
        public string DataNascimento { get; set; }
        public string NomePlano { get; set; }
        /// <summary>
        /// Like the dates, this is free text, so its format is whatever the service sends.
        /// </summary>
        public string Acomodacao { get; set; }

        /// <summary>
        /// Dental receipts and expenses; Tipo "RECEITA" or "DESPESA".
        /// </summary>
        [XmlElement("ReceitasDespesas")]
        public ReceitaDespesa[] ReceitasDespesas { get; set; }

        /// <summary>
        /// With no wrapper, each GuiaCobranca is a repeated Guias element directly under the
        /// beneficiary. A null array writes none.
        /// </summary>
        [XmlElement("Guias")]
        public GuiaCobranca[] Guias { get; set; }
    }
}
