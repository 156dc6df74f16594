/*
 * Models one cartao record from the service XML. Scalar members map to child elements of the same
 * name. The two lists use XmlArray, so their items sit inside carencias and cidades wrapper
 * elements, unlike the flat repeated cartao elements in DadosCartoes. Codes such as contratacao,
 * segmentacao and abrangencia are nullable longs, so an absent element leaves null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities
{
    [XmlRoot("cartao")]
    public class Cartao
    {
        public string daldaren { get; set; }

        public string contrato { get; set; }

        public long? familia { get; set; }

        public string numero { get; set; }

        public string plano { get; set; }

        public string nascimento { get; set; }

        public long? contratacao { get; set; }

        public string acomodacao { get; set; }

        public string validade { get; set; }

        public bool? titular { get; set; }

        public string nome { get; set; }

        public string rede { get; set; }

        public string local { get; set; }

        public string dependencia { get; set; }

        public long? regulamentado { get; set; }

        public long? segmentacao { get; set; }

        public long? abrangencia { get; set; }

        public long? via { get; set; }

        public string cpt { get; set; }

        public string cns { get; set; }

        public string contratante { get; set; }

        public string codProdutoANS { get; set; }

        /// <summary>
        /// Expects a carencias element holding carencia children. A carencia element written
        /// directly under cartao would not be collected into this list.
        /// </summary>
        [XmlArray("carencias")]
        [XmlArrayItem("carencia")]
        public List<Carencia> Carencias { get; set; }

        public string areaAtuacao { get; set; }

        public string obs { get; set; }

        public string sexo { get; set; }

        public long? tipoContratante { get; set; }

        public string nomeSocial { get; set; }

        public string daldarenContratada { get; set; }

        public string vigencia { get; set; }

        /// <summary>
        /// City names arrive as plain text in cidade items inside a cidades wrapper.
        /// </summary>
        [XmlArray("cidades")]
        [XmlArrayItem("cidade")]
        public List<string> Cidades { get; set; }

        public bool? cooperado { get; set; }

        public long? tipoRede { get; set; }

        public string codPlanoOperadora { get; set; }

        public string descPlanoOperadora { get; set; }

        public bool? existeCartao { get; set; }

    }
}
