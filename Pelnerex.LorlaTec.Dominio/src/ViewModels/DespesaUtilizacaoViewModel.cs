/*
 * One expense line in a usage report: description, code, unit, quantity, last purchase unit price
 * and total. ValorTotal is stored as given and is not computed from the other two.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class DespesaUtilizacaoViewModel
    {
        public string Descricao { get; set; }
        public int Quantidade { get; set; }
        public string Codigo { get; set; }
        public string UnidadeMedida { get; set; }
        public decimal ValorUnitarioUltimaCompra { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
