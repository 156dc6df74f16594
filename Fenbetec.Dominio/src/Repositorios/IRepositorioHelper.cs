/*
 * AbrirSessao yields a disposable IRepositorioSessao; GetSchema returns a string.
 */
namespace Fenbetec.Dominio.Repositorios
{
    public interface IRepositorioHelper
    {
        IRepositorioSessao AbrirSessao();
        string GetSchema();
    }
}
