/*
 * Pay-slip request data: payment date, title number and the provider's code at the operator.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_solicitaHolerite
    {
        /// <summary>
        /// yyyy-MM-dd.
        /// </summary>
        public string DataPagamento { get; set; }
        public string NumeroTitulo { get; set; }
        public string codigoPrestadorNaOperadora { get; set; }
    }
}
