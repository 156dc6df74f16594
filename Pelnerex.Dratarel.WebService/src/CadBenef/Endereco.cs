/*
 * Company address under dadosEmpresaContratante/endereco: street, complement, number, district,
 * municipality code and postal code as text.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class Endereco
    {
        public string logradouroPrincipal { get; set; }
        public string complementoLogradouro { get; set; }
        public string numeroLogradouro { get; set; }
        public string bairro { get; set; }
        public string codigoMunicipio { get; set; }
        public string cep { get; set; }
    }
}
