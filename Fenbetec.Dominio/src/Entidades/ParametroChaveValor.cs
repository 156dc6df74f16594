/*
 * One key/value row of a Parametro, with the value kept as text and converted on read by the
 * Parametro lookups.
 */
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Dominio.Entidades
{
    public class ParametroChaveValor : EntidadeBase
    {
        public Parametro Parametro { get; set; }

        public string Chave { get; set; }

        public string Valor { get; set; }
    }
}
