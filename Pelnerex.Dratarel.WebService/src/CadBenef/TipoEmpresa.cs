/*
 * Company identifiers under tipoEmpresa, with CNPJ and CAEPF kept as text.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class TipoEmpresa
    {
        public string cnpj { get; set; }
        public string caepf { get; set; }
    }
}
