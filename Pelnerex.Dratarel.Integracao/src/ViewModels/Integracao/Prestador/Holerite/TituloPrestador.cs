/*
 * One provider payment title, with its date and amount kept as text.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class TituloPrestador
    {
        public string NumeroTitulo { get; set; }
        public string DataPagamento { get; set; }
        public string Valor { get; set; }
    }
}
