/*
 * Identity-document block: number, issuing body, state and country code.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class RG
    {
        public string codigoIdentidade { get; set; }
        public string orgaoEmissor { get; set; }
        public string uf { get; set; }
        public string codigoPais { get; set; }
    }
}
