/*
 * One property row of a LogEntidade: the property's name and type, its old and new values as text,
 * and a description.
 */
namespace Fenbetec.Dominio.Entidades
{
    public class LogPropriedade : EntidadeBase
    {
        public LogEntidade LogEntidade { get; set; }
        public string NomePropriedade { get; set; }
        public string TipoPropriedade { get; set; }
        public string ValorAntigo { get; set; }
        public string ValorNovo { get; set; }
        public string Descricao { get; set; }
    }
}
