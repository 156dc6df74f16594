/*
 * Names the provider and payment month whose pay slips are requested.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class DadosHolerite
    {
        public string CodigoPrestadorNaOperadora { get; set; }
        public string MesAnoPagamento { get; set; }
    }
}
