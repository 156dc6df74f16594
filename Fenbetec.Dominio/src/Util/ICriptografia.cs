/*
 * Single operation taking an application kind, defaulting to TipoAplicacao.Web.
 */
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Util
{
    public interface ICriptografia
    {
        void Executar(TipoAplicacao tipoAplicacao = TipoAplicacao.Web);
    }
}
