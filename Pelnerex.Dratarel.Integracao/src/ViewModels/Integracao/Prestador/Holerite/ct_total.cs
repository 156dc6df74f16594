/*
 * One named total of a pay slip, with a decimal value.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_total
    {
        public string descricao { get; set; }
        public decimal valor { get; set; }
    }
}
