/*
 * One coverage-area entry: a municipality code and a state code.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class Abrangencias
    {
        public string codigoMunicipio { get; set; }
        public string codigoUf { get; set; }
    }
}
