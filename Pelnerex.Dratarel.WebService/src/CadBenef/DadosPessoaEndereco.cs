/*
 * One person address, the item of enderecos; unlike the company Endereco, it carries residence,
 * address and street types, and cep stays text so leading zeros remain.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosPessoaEndereco
    {
        public string tipoResidencia { get; set; }
        public string tipoEndereco { get; set; }
        public string tipoLogradouro { get; set; }
        public string logradouro { get; set; }
        public string numeroLogradouro { get; set; }
        public string bairro { get; set; }
        public string complemento { get; set; }
        public string codigoMunicipio { get; set; }
        public string cep { get; set; }
    }
}
