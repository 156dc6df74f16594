/*
 * Models the statement read from a demonstrativoIrQuitacao root: header text, a list of faturas
 * and a list of beneficiaries. Each beneficiary carries its own nested list of reembolsos. Amounts
 * are nullable decimals, so an absent value stays null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("demonstrativoIrQuitacao")]
    public class DemonstrativoIrQuitacao
    {
        public string AnoBase { get; set; }
        public string DaldarenDesc { get; set; }
        public string Cnpj { get; set; }
        public string Responsavel { get; set; }
        public string DocResponsavel { get; set; }
        public string Mensagem { get; set; }

        [XmlArray("faturas")]
        [XmlArrayItem("fatura")]
        public List<Faturas> Faturas { get; set; }

        /// <summary>
        /// Unlike the other lists, this wrapper and its items are capitalised, Beneficiarios and
        /// Beneficiario, and element names are matched case-sensitively.
        /// </summary>
        [XmlArray("Beneficiarios")]
        [XmlArrayItem("Beneficiario")]
        public List<BeneficiarioIrQuitacao> Beneficiarios { get; set; }
    }

    public class Faturas
    {
        public string Mes { get; set; }
        public string Fatura { get; set; }
        public decimal? Valor { get; set; }
        public decimal? Desconto { get; set; }
        public decimal? Acrescimo { get; set; }
        public string Vencimento { get; set; }
        public string Pagamento { get; set; }
    }

    public class BeneficiarioIrQuitacao
    {
        public string Nome { get; set; }
        public string Numero { get; set; }
        public string Cpf { get; set; }
        public bool? Titular { get; set; }
        public string Parentesco { get; set; }
        public decimal? ValorPago { get; set; }
        public decimal? Devolucao { get; set; }

        /// <summary>
        /// Read from inside each Beneficiario element, so reembolso items are grouped per
        /// beneficiary rather than at the statement root.
        /// </summary>
        [XmlArray("reembolsos")]
        [XmlArrayItem("reembolso")]
        public List<Reembolsos> Reembolso { get; set; }
    }

    public class Reembolsos
    {
        public string Prestador { get; set; }
        public long? CnpjCpf { get; set; }
        public decimal? ValorReembolso { get; set; }
    }
}
