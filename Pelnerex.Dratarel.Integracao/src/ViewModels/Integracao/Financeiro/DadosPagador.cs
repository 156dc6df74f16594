/*
 * Holds the payer from the financial query with its flattened list of titles.
 * PodeRecalculaVencimento treats "sim" in any case, or "1", as true, and throws when the flag is
 * missing.
 */
using System;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Financeiro
{
    public class DadosPagador
    {
        public string NomePagador { get; set; }
        public string CodigoNaOperadora { get; set; }
        public string RecalculaVencimento { get; set; }
        public string QuantidadeDias { get; set; }

        [XmlElement("Titulos")]
        public Titulos[] Titulos { get; set; }

        public bool PodeRecalculaVencimento() =>
            RecalculaVencimento.ToLower() == "sim" || RecalculaVencimento == "1";
    }
}
