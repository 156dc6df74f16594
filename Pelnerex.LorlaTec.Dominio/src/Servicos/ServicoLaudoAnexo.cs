/*
 * Exposes only the inherited ServicoCrud operations for LaudoAnexo entities, adding no rules or
 * queries of its own.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoLaudoAnexo : ServicoCrud<LaudoAnexo>
    {
        public ServicoLaudoAnexo(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
