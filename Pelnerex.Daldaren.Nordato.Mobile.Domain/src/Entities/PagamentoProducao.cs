/*
 * One producao entry of DadosPagamento. Even valor and quantidade are strings, so the XML text
 * reaches callers unchanged.
 */
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("pagamentoProducao")]
    public class PagamentoProducao
    {
        public string tipoServico { get; set; }

        public string valor { get; set; }

        public string quantidade { get; set; }

        public string competencia { get; set; }
    }
}
