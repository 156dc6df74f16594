/*
 * A beneficiary's add-on product, written as produtoAgregadoI: sharing indicator, destination
 * code, type, description, dates and monthly fee. valorMensalidade is text, so its decimal
 * separator and format are set by whoever fills it.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class ProdutoAgregado
    {
        public string indicadorCompartilhamento { get; set; }
        public string codigoDaldarenDestino { get; set; }
        public string tipoProduto { get; set; }
        public string descricaoProduto { get; set; }
        public string codigoPlanoDestino { get; set; }
        public string dataRepasseDaldarenDestino { get; set; }
        public string dataInicioVigenciaProduto { get; set; }
        public string dataFimVigenciaProduto { get; set; }
        public string dataBaseCarencia { get; set; }
        public string valorMensalidade { get; set; }
    }
}
