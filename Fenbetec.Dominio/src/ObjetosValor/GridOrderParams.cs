/*
 * One grid sort key; ConverterEntidadeParaJson fills Dir with asc or desc and sorts the keys by
 * Ordem.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public class GridOrderParams
    {
        public string Field { get; set; }
        public string Dir { get; set; }
        public int Ordem { get; set; }
    }
}
