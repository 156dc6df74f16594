/*
 * Models a demonstrativoIrCooperado statement. The header fields have no attributes, so their
 * elements must carry exactly the PascalCase property names. The four income lists use lowercase
 * wrapper and item names set by XmlArray and XmlArrayItem. Their item classes share one shape, a
 * Posicao and a Valor, but stay separate types, one per list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{

    [XmlRoot("demonstrativoIrCooperado")]
    public class DemonstrativoIrCooperado
    {
        public string CodigoSingular { get; set; }
        public long? CodigoPrestador { get; set; }
        public string CpfPrestador { get; set; }
        public string NomePrestador { get; set; }
        public string DaldarenDesc { get; set; }
        public long? Cnpj { get; set; }
        public string AnoBase { get; set; }


        [XmlArray("rendimentosTributaveis")]
        [XmlArrayItem("rendimentoTributavel")]
        public List<RendimentosTributaveis> RendimentosTributaveis { get; set; }

        [XmlArray("rendimentosIsentos")]
        [XmlArrayItem("rendimentoIsento")]
        public List<RendimentosIsentos> RendimentosIsentos { get; set; }

        [XmlArray("rendimentosTributacaoExclusiva")]
        [XmlArrayItem("rendimentoTributacaoExclusiva")]
        public List<RendimentosTributacaoExclusiva> RendimentosTributacaoExclusiva { get; set; }

        [XmlArray("rendimentosRecebidosAcumulante")]
        [XmlArrayItem("rendimentoRecebidoAcumulante")]
        public List<RendimentosRecebidosAcumulante> RendimentosRecebidosAcumulante { get; set; }

        public string Complementares { get; set; }

    }

    public class RendimentosTributaveis
    {
        /// <summary>
        /// Posicao and Valor are not nullable, so a missing element leaves 0 rather than null. The
        /// same holds for the other three item classes.
        /// </summary>
        public int Posicao { get; set; }
        public decimal Valor { get; set; }
    }

    public class RendimentosIsentos
    {
        public int Posicao { get; set; }
        public decimal Valor { get; set; }
    }

    public class RendimentosTributacaoExclusiva
    {
        public int Posicao { get; set; }
        public decimal Valor { get; set; }
    }

    public class RendimentosRecebidosAcumulante
    {
        public int Posicao { get; set; }
        public decimal Valor { get; set; }
    }
}
