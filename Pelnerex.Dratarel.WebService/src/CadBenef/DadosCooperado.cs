/*
 * Cooperative-member data: a CRM code and the council's state code.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosCooperado
    {
        public string codigoCrm { get; set; }
        public string codigoUfConselho { get; set; }
    }
}
