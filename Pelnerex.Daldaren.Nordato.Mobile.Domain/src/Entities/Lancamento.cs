/*
 * Models one line item shared by ExtratoCoparticipacao and ExtratoUtilizacao, so it carries the
 * fields of both, and elements a reply does not send stay null. Counts and money are nullable
 * decimals. Dates and codes such as cpfCnpj, cnes and cbo stay text.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("lancamento")]
    public class Lancamento
    {
        public string numero { get; set; }

        public string nome { get; set; }

        public string doc { get; set; }

        public string atendimento { get; set; }

        public string vencimento { get; set; }

        public string evento { get; set; }

        public string descricao { get; set; }

        public string nomePrestador { get; set; }

        public decimal? quantidade { get; set; }

        public decimal? valorCoparticipacao { get; set; }

        public string servico { get; set; }

        public string data { get; set; }

        public string daldarenOrigem { get; set; }

        public string prestador { get; set; }

        public string ibge { get; set; }

        public string cpfCnpj { get; set; }

        public string cnes { get; set; }

        public decimal? valorPago { get; set; }

        public string cbo { get; set; }

    }
}
