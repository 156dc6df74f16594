/*
 * One waiting-period entry, holding its type and end date as text.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class Carencias
    {
        public string tipoCarencia { get; set; }
        public string dataFimCarencia { get; set; }
    }
}
