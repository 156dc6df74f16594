/*
 * Runs as web or console, and default(TipoAplicacao) is Web.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public enum TipoAplicacao
    {
        Web = 0,
        Console = 1
    }
}
