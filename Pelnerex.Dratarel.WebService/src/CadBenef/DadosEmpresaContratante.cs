/*
 * Contracting-company block: a TipoEmpresa holding CNPJ and CAEPF, the company names, registration
 * and branch codes, an Endereco, and dates as strings.
 */
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosEmpresaContratante
    {
        [XmlElement("tipoEmpresa")]
        public TipoEmpresa tipoEmpresa { get; set; }
        public string nomeEmpresa { get; set; }
        public string nomeFantasiaEmpresa { get; set; }
        public string nomeEmpresaAbreviado { get; set; }
        public string inscricaoEstadual { get; set; }
        public string codigoFilial { get; set; }
        /// <summary>
        /// Uses the company Endereco type, not the person address DadosPessoaEndereco.
        /// </summary>
        [XmlElement("endereco")]
        public Endereco endereco { get; set; }
        public string dataInclusaoEmpresaDaldaren { get; set; }
        public string codigoEmpresaOrigem { get; set; }
        public string tipoContratoLocal { get; set; }
    }
}
