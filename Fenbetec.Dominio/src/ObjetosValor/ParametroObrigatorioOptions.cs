/*
 * Pairs a query text with the kind of options it supplies.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public class ParametroObrigatorioOptions
    {
        public string Query { get; set; }
        public TipoParametroOptions TipoParametroOptions { get; set; }
    }
}
