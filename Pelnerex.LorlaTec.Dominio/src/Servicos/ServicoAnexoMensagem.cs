/*
 * Exposes only the inherited ServicoCrud operations for AnexoMensagem entities, adding no rules or
 * queries of its own.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAnexoMensagem : ServicoCrud<AnexoMensagem>
    {
        public ServicoAnexoMensagem(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
