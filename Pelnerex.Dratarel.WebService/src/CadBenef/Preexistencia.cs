/*
 * One preexisting condition: CID and TUSS codes, with a waiting-period end date.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class Preexistencia
    {
        public string codigoCID { get; set; }
        public string codigoTuss { get; set; }
        public string dataFimCarencia { get; set; }
    }
}
